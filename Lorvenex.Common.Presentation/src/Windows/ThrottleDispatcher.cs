/*
 * Keeps the latest argument passed to Run and hands control to the base class through DoRun. The
 * base class later runs the context built by CreateContext, which calls the stored callback with
 * the kept argument and then clears it.
 */
using System;
using System.Windows.Threading;

namespace Lorvenex.Windows
{
	public class ThrottleDispatcher<T> : ThrottleDispatcherBase
	{
		private Action<T> predicate;
		public T Parameter { get; private set; }

		public ThrottleDispatcher(Action<T> predicate, int delayMilliseconds = 50)
			: base(delayMilliseconds)
		{
			this.predicate = predicate;
		}

		public ThrottleDispatcher(Action<T> predicate, TimeSpan delay)
			: base(delay)
		{
			this.predicate = predicate;
		}

		public void Run(T parameter)
		{
			// If Run is called again before the context runs, the new value replaces the earlier
			// one, so the callback receives whichever value was stored last.
			Parameter = parameter;

			DoRun();
		}

		protected override RunContext CreateContext(DispatcherTimer timer)
		{
			return new RunContextParameter() { Timer = timer, Delay = delay, Dispatcher = this };
		}

		private class RunContextParameter : RunContext
		{
			public ThrottleDispatcher<T> Dispatcher;

			public override void Run()
			{
				Dispatcher.predicate(Dispatcher.Parameter);

				// The value is reset to default after each invocation, so the dispatcher does not
				// keep holding a reference to the last argument.
				Dispatcher.Parameter = default(T);
			}
		}
	}
}
