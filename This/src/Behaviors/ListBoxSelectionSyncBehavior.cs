/*
 * Keeps a ListBox's selection and a bound IList in step in both directions. When a list is
 * assigned to SelectedItems, its items are copied into the ListBox selection, and if the list
 * raises collection-change notifications, its later adds, removes and resets are replayed onto the
 * ListBox. The ListBox's SelectionChanged events are replayed onto the list in turn. The flags
 * _isUpdatingTarget and _isUpdatingSource stop each side's change from echoing back through the
 * other side's event. The ListBox used is AssociatedObject when attached, otherwise the one passed
 * to the constructor.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace This.Behaviors
{
    /// <summary>
    /// Behavior to allow a ListBox to bind to a SelectedItems.
    /// </summary>
    public class ListBoxSelectionSyncBehavior : Behavior<ListBox>
    {
        /// <summary>
        /// ListBox given to the constructor; every handler falls back to it wherever
        /// AssociatedObject is null, so the behavior can drive a ListBox it was never attached to.
        /// </summary>
        private ListBox target;

        public ListBoxSelectionSyncBehavior(ListBox target)
        {
            this.target = target;
        }

        public ListBoxSelectionSyncBehavior() { }

        protected override void OnAttached()
        {
            base.OnAttached();

            // A list assigned before attachment is copied here, replacing any selection the
            // ListBox already had; no event handlers are hooked on this path.
            if (SelectedItems != null)
            {
                AssociatedObject.SelectedItems.Clear();
                foreach (var item in SelectedItems)
                {
                    AssociatedObject.SelectedItems.Add(item);
                }
            }
        }

        protected override void OnDetaching()
        {
            // Unhooks only when the list supports change notification, the same condition under
            // which SelectedItemsChanged subscribed to it.
            INotifyCollectionChanged incc = SelectedItems as INotifyCollectionChanged;
            if (incc != null)
            {
                incc.CollectionChanged -= SourceCollectionChanged;
            }

            if (AssociatedObject != null)
            {
                AssociatedObject.SelectionChanged -= ListBoxSelectionChanged;
            }

            base.OnDetaching();
        }

        #region SelectedItems (DependencyProperty)
        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(
                "SelectedItems",
                typeof(IList),
                typeof(ListBoxSelectionSyncBehavior),
                new UIPropertyMetadata(
                    null,
                    new PropertyChangedCallback(SelectedItemsChanged)));

        /// <summary>
        /// Runs on each assignment of SelectedItems: detaches the handlers tied to the old list,
        /// copies the new list into the ListBox selection, then hooks both directions again. It
        /// returns at once when no ListBox is reachable, so a list assigned before attachment
        /// reaches the control only through the copy in OnAttached.
        /// </summary>
        private static void SelectedItemsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (!(o is ListBoxSelectionSyncBehavior me))
                return;

            ListBox listBox = me.AssociatedObject ?? me.target;

            if (listBox == null)
                return;

            var oldValue = e.OldValue as INotifyCollectionChanged;
            var newValue = e.NewValue as INotifyCollectionChanged;

            // SelectionChanged is unhooked whenever the old value was non-null and hooked again
            // below whenever the new value is non-null, even for a plain IList without
            // notifications, so such a list still receives the user's selection changes.
            if (e.OldValue != null)
                listBox.SelectionChanged -= me.ListBoxSelectionChanged;
            if (oldValue != null)
                oldValue.CollectionChanged -= me.SourceCollectionChanged;

            if (newValue != null)
            {
                listBox.SelectedItems.Clear();
                // While the new items are copied in, this flag makes ListBoxSelectionChanged
                // ignore the resulting events, so they are not written back into the same list.
                me._isUpdatingTarget = true;
                foreach (var item in (IEnumerable)newValue)
                {
                    listBox.SelectedItems.Add(item);
                }
                me._isUpdatingTarget = false;

                newValue.CollectionChanged += me.SourceCollectionChanged;
            }

            if (e.NewValue != null)
                listBox.SelectionChanged += me.ListBoxSelectionChanged;
        }
        #endregion
        private bool _isUpdatingTarget;
        private bool _isUpdatingSource;

        /// <summary>
        /// Replays changes of the bound list onto the ListBox selection. It is skipped while
        /// _isUpdatingSource is set, which is when the list is being edited by
        /// ListBoxSelectionChanged itself.
        /// </summary>
        private void SourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_isUpdatingSource)
                return;

            try
            {
                _isUpdatingTarget = true;

                // A Reset carries no item lists, so the selection is cleared outright. A Replace
                // carries both lists, so the old item is removed before the new one is added.
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    (AssociatedObject ?? target).SelectedItems.Clear();
                }

                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        (AssociatedObject ?? target).SelectedItems.Remove(item);
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems)
                    {
                        (AssociatedObject ?? target).SelectedItems.Add(item);
                    }
                }
            }
            finally
            {
                // Cleared in finally so that an exception thrown by the ListBox does not leave
                // later user selection changes ignored.
                _isUpdatingTarget = false;
            }
        }

        /// <summary>
        /// Replays user selection changes onto the bound list, with removals first. Example:
        /// clicking A while B was selected gives RemovedItems {B} and AddedItems {A}, so B is
        /// removed from the list and A is appended. _isUpdatingSource keeps the list's own
        /// CollectionChanged from being replayed back onto the ListBox.
        /// </summary>
        private void ListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_isUpdatingTarget)
                return;

            IList selectedItems = SelectedItems;
            if (selectedItems == null)
                return;

            try
            {
                _isUpdatingSource = true;

                foreach (var item in e.RemovedItems)
                {
                    selectedItems.Remove(item);
                }

                foreach (var item in e.AddedItems)
                {
                    selectedItems.Add(item);
                }
            }
            finally
            {
                _isUpdatingSource = false;
            }
        }
    }
}
