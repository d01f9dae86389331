/*
 * Base class that raises PropertyChanged; SetProperty stores the value and always raises, even
 * when nothing changed, taking the name from CallerMemberName or from a property lambda resolved
 * by Internal.PropertySupport.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace This.ViewModels
{
	[Serializable]
	public abstract class NotificationObject : INotifyPropertyChanged
	{
		public bool HasPropertyChangedHandler => PropertyChanged != null;

		protected void SetProperty<T>(T value, ref T property, [CallerMemberName] string propertyName = null)
		{
			property = value;
			RaisePropertyChanged(propertyName);
		}

		protected void SetProperty<T>(T value, ref T property, Expression<Func<T>> propertyExpression)
		{
			property = value;
			this.RaisePropertyChanged(propertyExpression);
		}

		protected void RaiseThisPropertyChanged([CallerMemberName] string name = null)
		{
			RaisePropertyChanged(name);
		}

		protected virtual void RaisePropertyChanged(string propertyName)
		{
			// Copying to a local means a handler removed by another thread between check and call
			// cannot cause a NullReferenceException.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected void RaisePropertyChanged(params string[] propertyNames)
		{
			if (propertyNames == null)
				throw new ArgumentNullException("propertyNames");
			foreach (var item in propertyNames)
				RaisePropertyChanged(item);
		}

		protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
		{
			// Returns before extracting the name when nobody listens, which skips the expression
			// work.
			if (PropertyChanged == null)
				return;
			var propertyName = Internal.PropertySupport.ExtractPropertyName(propertyExpression);
			RaisePropertyChanged(propertyName);
		}

		/// <summary>
		/// The backing delegate is left out of serialization, so subscribers are not serialized
		/// along with the object.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
