// Stand-in for Microsoft.Xaml.Behaviors.Interaction and BehaviorCollection (package Microsoft.Xaml.Behaviors.Wpf, not served).
// Each element gets one collection; behaviors added to it are attached to the element, removed ones detached.
namespace Microsoft.Xaml.Behaviors
{
    using System.Collections.Specialized;
    using System.Windows;

    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        private readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            this.owner = owner;
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset, such as Clear, leaves every behavior attached in this stub, unlike the
            // library's collection, which detaches the behaviors it held.
            if (e.Action == NotifyCollectionChangedAction.Reset)
                return;
            if (e.OldItems != null)
                foreach (Behavior behavior in e.OldItems)
                    behavior.Detach();
            if (e.NewItems != null)
                foreach (Behavior behavior in e.NewItems)
                    behavior.Attach(owner);
        }

        protected override Freezable CreateInstanceCore() { return new BehaviorCollection(owner); }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
