using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Lorvenex
{
    /// <summary>
    /// Base for objects that report property changes through INotifyPropertyChanged. Same API as
    /// Lorvenex.Data.Util.NotificationObject (Lorvenex.Data.Model) and This.ViewModels.NotificationObject (This),
    /// which this assembly cannot reference; like them it raises the event on every set.
    /// </summary>
    [Serializable]
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public bool HasPropertyChangedHandler => PropertyChanged != null;

        protected void SetProperty<T>(T value, out T property, [CallerMemberName] string propertyName = null)
        {
            property = value;
            RaisePropertyChanged(propertyName);
        }

        protected void SetProperty<T>(T value, ref T property, Expression<Func<T>> propertyExpression)
        {
            property = value;
            RaisePropertyChanged(propertyExpression);
        }

        /// <summary>
        /// Public, because extensions in other assemblies refresh a value's bindings through it.
        /// </summary>
        public virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            if (propertyNames == null)
                throw new ArgumentNullException(nameof(propertyNames));
            foreach (var name in propertyNames)
                RaisePropertyChanged(name);
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            if (PropertyChanged == null)
                return;
            var member = propertyExpression?.Body as MemberExpression
                ?? throw new ArgumentException("The expression must name a property.", nameof(propertyExpression));
            RaisePropertyChanged(member.Member.Name);
        }
    }
}
