using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Lorvenex.Data.Util
{
    /// <summary>
    /// Base for objects that report property changes through INotifyPropertyChanged.
    /// </summary>
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Add <see cref="PropertyChangedEventHandler"/> delegate(s) to this member to enable notifications
        /// when a specific property been called.
        /// </summary>
        /// <seealso cref="INotifyPropertyChanged.PropertyChanged"/>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets a value whether the <see cref="PropertyChanged" />
        /// event has subscribers.
        /// </summary>
        /// <value>
        /// <c>true</c> if <see cref="PropertyChanged" /> event has subscribers; otherwise, <c>false</c>.
        /// </value>
        public bool HasPropertyChangedHandler
        {
            get
            {
                return this.PropertyChanged != null;
            }
        }

        /// <summary>
        /// The event is raised even when the new value equals the old one.
        /// </summary>
        protected void SetProperty<T>(T value, out T property, string propertyName)
        {
            property = value;
            this.RaisePropertyChanged(propertyName);
        }

        protected void SetProperty<T>(T value, out T property, Expression<Func<T>> propertyExpression)
        {
            property = value;
            this.RaisePropertyChanged(propertyExpression);
        }

        protected void RaiseThisPropertyChanged([CallerMemberName] string name = null)
        {
            this.RaisePropertyChanged(name);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event directly.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Each name raises its own event in the given order; a null array throws, an empty array
        /// raises nothing.
        /// </summary>
        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            if (propertyNames == null)
            {
                throw new ArgumentNullException("propertyNames");
            }

            foreach (var name in propertyNames)
            {
                this.RaisePropertyChanged(name);
            }
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event directly.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyExpression">An expression identifying the property.</param>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // Returns before parsing the expression, so no reflection cost when there are no
            // subscribers.
            if (this.PropertyChanged == null)
                return;

            var propertyName = PropertySupport.ExtractPropertyName(propertyExpression);
            this.RaisePropertyChanged(propertyName);
        }
    }
}
