/*
 * Mirrors the selection held by a SelectionOperator onto a Selector control and reports the
 * control's own selection changes back to it. Source yields an ObjectExtensionCollection, either
 * directly or through a TreeNodeCollection, and that collection's SelectionOperator is the state
 * being followed. On attach, or when the collection changes, RefreshTarget copies the operator's
 * selected items into the control. After that, the operator's Selected, Deselected, ItemsSelected
 * and ItemsDeselected events are applied one change at a time, and the control's SelectionChanged
 * is passed to Operator.SetState. Each handler picks a path by control type: a multi-select
 * ListBox, a MultiSelector able to hold several items, or otherwise a plain Selector with one
 * SelectedItem.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using This.Data;

namespace This.Behaviors
{
    internal partial class SelectionOperatorBehavior : Behavior<FrameworkElement>
    {
        #region Source (DependencyProperty)
        public object Source { get => GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(
                "Source",
                typeof(object),
                typeof(SelectionOperatorBehavior),
                new UIPropertyMetadata(
                    null,
                    new PropertyChangedCallback(OnSourceChanged)));

        private static void OnSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is SelectionOperatorBehavior me)
                me.OnSourceChanged(e.NewValue, e.OldValue);
        }

        // The bound source is the collection whose selection operator the control follows, or the
        // flat tree list of such a collection.
        private void OnSourceChanged(object newValue, object oldValue)
        {
            // Any other Source type, and null, sets Collection to null, which unhooks the previous
            // operator's events.
            Collection = newValue as ObjectExtensionCollection ?? (newValue as TreeNodeCollection)?.Collection;
        }
        #endregion

        public SelectionOperatorBehavior() { }

        protected override void OnAttached()
        {
            base.OnAttached();

            // The operator's selection is copied before SelectionChanged is hooked, so this
            // initial copy is not reported back to the operator.
            RefreshTarget();

            if (AssociatedObject is Selector selector)
            {
                selector.SelectionChanged += OnControlSelectionChanged;
            }
        }

        protected override void OnDetaching()
        {
            Terminate();

            base.OnDetaching();
        }

        /// <summary>
        /// Derived from Collection on each read, so it follows the current collection and is null
        /// when no collection or operator is set.
        /// </summary>
        public SelectionOperator Operator => Collection?.SelectionOperator;
        public ObjectExtensionCollection Collection 
        {
            get => collection;
            // The setter always runs OnCollectionChanged, even when the same collection is
            // assigned again. Because handlers are removed before they are added, they are never
            // attached twice.
            private set
            {
                var oldCollection = collection;
                collection = value;
                OnCollectionChanged(collection, oldCollection);
            } 
        }
        private ObjectExtensionCollection collection;

        private void OnCollectionChanged(ObjectExtensionCollection newValue, ObjectExtensionCollection oldValue)
        {
            // RefreshTarget reads the new collection's operator through Operator, because the
            // collection field has already been updated by the setter.
            RefreshTarget();

            if (oldValue?.SelectionOperator != null)
            {
                oldValue.SelectionOperator.Selected -= OnOperatorSelected;
                oldValue.SelectionOperator.Deselected -= OnOperatorDeselected;
                oldValue.SelectionOperator.ItemsSelected -= OnOperatorItemsSelected;
                oldValue.SelectionOperator.ItemsDeselected -= OnOperatorItemsDeselected;
            }

            if (newValue?.SelectionOperator != null)
            {
                newValue.SelectionOperator.Selected += OnOperatorSelected;
                newValue.SelectionOperator.Deselected += OnOperatorDeselected;
                newValue.SelectionOperator.ItemsSelected += OnOperatorItemsSelected;
                newValue.SelectionOperator.ItemsDeselected += OnOperatorItemsDeselected;
            }
        }

        /// <summary>
        /// Replaces the control's selection with the operator's SelectedExtendedItems. On a
        /// single-selection control each item is assigned in turn, so for selected items X and Y
        /// the control ends up with Y. If nothing is selected, that control's current selection is
        /// left unchanged.
        /// </summary>
        private void RefreshTarget()
        {
            if (Operator == null || AssociatedObject == null)
                return;

            if (AssociatedObject is ListBox listBox && listBox.SelectionMode != SelectionMode.Single)
            {
                listBox.SelectedItems.Clear();
                foreach (var item in Operator.SelectedExtendedItems)
                    listBox.SelectedItems.Add(item);
                return;
            }

            // A MultiSelector can still be limited to a single item. InSingleMode detects this, so
            // such a control falls through to the single-item path below.
            if (AssociatedObject is MultiSelector multiSelector && !InSingleMode(multiSelector))
            {
                multiSelector.SelectedItems.Clear();
                foreach (var item in Operator.SelectedExtendedItems)
                    multiSelector.SelectedItems.Add(item);
                return;
            }

            if (AssociatedObject is Selector selector)
            {
                foreach (var item in Operator.SelectedExtendedItems)
                    selector.SelectedItem = item;
            }
        }

        /// <summary>
        /// Unhooks from the control and from whichever operator Operator currently returns. The
        /// Collection itself stays set.
        /// </summary>
        private void Terminate()
        {
            if (AssociatedObject is Selector selector)
            {
                selector.SelectionChanged -= OnControlSelectionChanged;
            }

            if (Operator != null)
            {
                Operator.Deselected -= OnOperatorDeselected;
                Operator.Selected -= OnOperatorSelected;
                Operator.ItemsSelected -= OnOperatorItemsSelected;
                Operator.ItemsDeselected -= OnOperatorItemsDeselected;
            }
        }

        /// <summary>
        /// Adds one item that the operator selected. On a single-selection control it replaces
        /// SelectedItem instead, and moves keyboard focus to the item's container only if focus was
        /// already inside the control.
        /// </summary>
        private void OnOperatorSelected(object sender, object item)
        {
            if (item == null)
                return;

            if (AssociatedObject is ListBox listBox && listBox.SelectionMode != SelectionMode.Single)
            {
                listBox.SelectedItems.Add(item);
                return;
            }

            if (AssociatedObject is MultiSelector multiSelector && !InSingleMode(multiSelector))
            {
                multiSelector.SelectedItems.Add(item);
                return;
            }

            if (AssociatedObject is Selector selector)
            {
                selector.SelectedItem = item;

                if (selector.IsKeyboardFocusWithin)
                {
                    // ContainerFromItem returns null when no container has been generated for the
                    // item, for example when it is scrolled out of a virtualized list; focus is
                    // then left where it is.
                    if (selector.ItemContainerGenerator.ContainerFromItem(item) is UIElement itemContainer)
                        itemContainer.Focus();
                }
                return;
            }
        }

        /// <summary>
        /// Applies a batch of selected items. lockEvent stops OnControlSelectionChanged for the
        /// whole batch, so the operator is not told about changes it made itself.
        /// </summary>
        private void OnOperatorItemsSelected(object sender, IEnumerable<object> items)
        {
            if (items == null)
                return;

            lockEvent = true;

            try
            {
                if (AssociatedObject is ListBox listBox && listBox.SelectionMode != SelectionMode.Single)
                {
                    // A batch as large as the item list is handled with a single SelectAll.
                    // Example: 3 items in the ListBox and 3 in the batch gives SelectAll, while 2
                    // of 3 are added one by one between BeginInit and EndInit.
                    if (items.Count() == listBox.Items.Count)
                    {
                        listBox.SelectAll();
                        return;
                    }

                    listBox.BeginInit();

                    foreach (var item in items)
                        listBox.SelectedItems.Add(item);

                    listBox.EndInit();
                    return;
                }

                if (AssociatedObject is MultiSelector multiSelector && !InSingleMode(multiSelector))
                {
                    multiSelector.BeginInit();

                    foreach (var item in items)
                        multiSelector.SelectedItems.Add(item);

                    multiSelector.EndInit();
                    return;
                }

                if (AssociatedObject is Selector selector)
                {
                    // A single-selection control takes only the first item of the batch; an empty
                    // batch sets SelectedItem to null.
                    var item = items.FirstOrDefault();
                    selector.SelectedItem = item;

                    if (selector.IsKeyboardFocusWithin)
                    {
                        if (selector.ItemContainerGenerator.ContainerFromItem(item) is UIElement itemContainer)
                            itemContainer.Focus();
                    }
                }
            }
            finally
            {
                // Cleared in finally, which also runs after the early returns above.
                lockEvent = false;
            }            
        }

        /// <summary>
        /// Removes one item that the operator deselected. A single-selection control is cleared
        /// whichever item is named. This path does not set lockEvent.
        /// </summary>
        private void OnOperatorDeselected(object sender, object item)
        {
            if (AssociatedObject is ListBox listBox && listBox.SelectionMode != SelectionMode.Single)
            {
                listBox.SelectedItems.Remove(item);
                return;
            }

            if (AssociatedObject is MultiSelector multiSelector && !InSingleMode(multiSelector))
            {
                multiSelector.SelectedItems.Remove(item);
                return;
            }

            if (AssociatedObject is Selector selector)
            {
                selector.SelectedItem = null;
                return;
            }
        }

        private void OnOperatorItemsDeselected(object sender, IEnumerable<object> items)
        {
            if (AssociatedObject is ListBox listBox && listBox.SelectionMode != SelectionMode.Single)
            {
                // Deselecting as many items as the ListBox holds is treated as clearing the whole
                // selection at once.
                if (items.Count() == listBox.Items.Count)
                {
                    listBox.SelectedItems.Clear();
                    return;
                }

                listBox.BeginInit();

                foreach (var item in items)
                    listBox.SelectedItems.Remove(item);

                listBox.EndInit();
                return;
            }

            if (AssociatedObject is MultiSelector multiSelector && !InSingleMode(multiSelector))
            {
                multiSelector.BeginInit();

                foreach (var item in items)
                    multiSelector.SelectedItems.Remove(item);

                multiSelector.EndInit();
                return;
            }

            if (AssociatedObject is Selector selector)
            {
                selector.SelectedItem = null;
                return;
            }
        }

        private bool lockEvent;

        /// <summary>
        /// Reports the user's added and removed items to the operator as IObjectExtension
        /// sequences. It is skipped while lockEvent is set by OnOperatorItemsSelected, and when no
        /// operator is bound.
        /// </summary>
        private void OnControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lockEvent)
                return;

            if (Operator == null)
                return;

            Operator.SetState(e.AddedItems?.AsEnumerable<IObjectExtension>(), e.RemovedItems?.AsEnumerable<IObjectExtension>());
        }

        private bool InSingleMode(MultiSelector multiSelector)
        {
            if (multiSelector == null)
                return false;

            // CanSelectMultipleItems is not public on MultiSelector, so it is read by reflection.
            // If the property cannot be found, the method returns false and the control is treated
            // as multi-select.
            PropertyInfo property = multiSelector.GetType().GetProperty("CanSelectMultipleItems", BindingFlags.Instance | BindingFlags.NonPublic);
            if (property == null)
                return false;

            return !(bool)property.GetValue(multiSelector, null);
        }
    }
}
