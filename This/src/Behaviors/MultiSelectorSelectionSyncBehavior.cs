/*
 * Keeps the SelectedItems of a MultiSelector, such as a DataGrid, and a bound IList in step in
 * both directions. Assigning a list copies its items into the control's selection. If the list
 * raises collection-change notifications, its later changes are replayed onto the control, and the
 * control's SelectionChanged events are replayed onto the list. _isUpdatingTarget and
 * _isUpdatingSource stop each side's echo from coming back. Unlike the ListBox variant, it works
 * only through AssociatedObject.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace This.Behaviors
{
    /// <summary>
    /// Behavior to allow a MultiSelector to bind to a SelectedItems.
    /// </summary>
    public class MultiSelectorSelectionSyncBehavior : Behavior<MultiSelector>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            // A list assigned before attachment is only copied here. Event handlers are hooked by
            // SelectedItemsChanged, which does nothing while AssociatedObject is null.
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
            // Unhooks only if the list supports change notification, which is the condition under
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
                typeof(MultiSelectorSelectionSyncBehavior),
                new UIPropertyMetadata(
                    null,
                    new PropertyChangedCallback(SelectedItemsChanged)));

        /// <summary>
        /// Handles each assignment of SelectedItems once the behavior is attached. It moves the
        /// SelectionChanged and CollectionChanged handlers from the old list to the new one, then
        /// replaces the control's selection with the new list's items.
        /// </summary>
        private static void SelectedItemsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            if (!(o is MultiSelectorSelectionSyncBehavior me) || me.AssociatedObject == null)
                return;

            var oldValue = e.OldValue as INotifyCollectionChanged;
            var newValue = e.NewValue as INotifyCollectionChanged;

            // The SelectionChanged hook depends only on the values being non-null, so a plain
            // IList without notifications still collects the user's selection changes.
            if (e.OldValue != null)
                me.AssociatedObject.SelectionChanged -= me.ListBoxSelectionChanged;

            if (e.NewValue != null)
                me.AssociatedObject.SelectionChanged += me.ListBoxSelectionChanged;

            if (oldValue != null)
                oldValue.CollectionChanged -= me.SourceCollectionChanged;

            if (newValue != null)
            {
                // The guard flag is set before Clear, so the resulting SelectionChanged does not
                // reach the new bound list.
                me._isUpdatingTarget = true;
                me.AssociatedObject.SelectedItems.Clear();
                foreach (var item in (IEnumerable)newValue)
                {
                    me.AssociatedObject.SelectedItems.Add(item);
                }
                me._isUpdatingTarget = false;

                newValue.CollectionChanged += me.SourceCollectionChanged;
            }
        }
        #endregion
        private bool _isUpdatingTarget;
        private bool _isUpdatingSource;

        /// <summary>
        /// Replays adds, removes and resets from the bound list onto the control. It is ignored
        /// while ListBoxSelectionChanged is the one editing the list.
        /// </summary>
        private void SourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_isUpdatingSource)
                return;

            try
            {
                _isUpdatingTarget = true;

                // Reset has no item lists, so the whole selection is cleared. A Replace supplies
                // both lists and is handled as a remove followed by an add.
                if (e.Action == NotifyCollectionChangedAction.Reset)
                {
                    AssociatedObject.SelectedItems.Clear();
                }

                if (e.OldItems != null)
                {
                    foreach (var item in e.OldItems)
                    {
                        AssociatedObject.SelectedItems.Remove(item);
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (var item in e.NewItems)
                    {
                        AssociatedObject.SelectedItems.Add(item);
                    }
                }
            }
            finally
            {
                // Cleared in finally so that an exception from the control cannot leave user
                // selection changes ignored from then on.
                _isUpdatingTarget = false;
            }
        }

        /// <summary>
        /// Copies user selection changes into the bound list: each removed item is removed, then
        /// each added item is appended. With RemovedItems {B} and AddedItems {A, C}, a list [B]
        /// becomes [A, C]. It returns early when no list is bound.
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
                // Set so that the CollectionChanged raised by these edits is not replayed onto the
                // control.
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
