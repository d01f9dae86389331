// Stand-in for Microsoft.Xaml.Behaviors.Behavior / Behavior<T> (package Microsoft.Xaml.Behaviors.Wpf, not served).
// A Freezable (so bindings on it resolve through its owner) that is attached to one element at a time.
namespace Microsoft.Xaml.Behaviors
{
    using System;
    using System.Windows;

    public abstract class Behavior : Freezable
    {
        private readonly Type associatedType;
        private DependencyObject associatedObject;

        protected Behavior(Type associatedType) { this.associatedType = associatedType; }

        protected DependencyObject AssociatedObject { get { return associatedObject; } }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
                return;
            if (associatedObject != null)
                throw new InvalidOperationException("The behavior is already attached to another element.");
            if (dependencyObject != null && !associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException($"The behavior needs an element of type {associatedType.Name}.");
            // The field is set without WritePreamble and WritePostscript, so no Freezable change
            // notification is raised here when the element changes, unlike the library's Behavior,
            // which raises one.
            associatedObject = dependencyObject;
            if (dependencyObject != null)
                OnAttached();
        }

        public void Detach()
        {
            if (associatedObject == null)
                return;
            OnDetaching();
            associatedObject = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() { return (Freezable)Activator.CreateInstance(GetType()); }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }

        protected new T AssociatedObject { get { return (T)base.AssociatedObject; } }
    }
}
