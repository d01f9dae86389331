/*
 * Gives view models an Error property that receives exceptions from their task state through an
 * exception policy; the CloseError command clears it. An AggregateException with exactly one inner
 * exception is unwrapped, so the error shown is that inner exception.
 */
using System;
using Lorvenex.Windows;
using This;
using This.Commands;
using This.Tasks;
using This.ViewModels;

namespace Lorvenex.Windows.ViewModels
{
	public class CommonViewModel : ViewModelBase
	{
		private Exception error;
		public Exception Error { get => error; set => this.SetProperty(value, ref this.error); }

		public CommonViewModel()
		{
			this.State.ExceptionPolicy = new TaskStateExceptionPolicy(OnHandleException);

			this.CommandBindings.Run(AppCommands.CloseError, () => Error = null);
		}

		protected virtual void OnHandleException(TaskState state, Exception exception)
		{
			if(exception is AggregateException aggregateException && exception.InnerException != null)
			{
				var inners = aggregateException.InnerExceptions;

				// For example, an AggregateException holding one inner exception stores that inner
				// exception, while one holding two is stored as it is.
				if(inners != null && inners.Count == 1)
				{
					this.Error = aggregateException.InnerException;
					return;
				}
			}
			this.Error = exception;
		}
	}
}
