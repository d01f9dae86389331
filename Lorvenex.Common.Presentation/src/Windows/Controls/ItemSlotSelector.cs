/*
 * Splits its Items into two lists. SelectedItems is supplied from outside, and the read-only
 * UnselectedItems collection is built by the control itself. An item selected in the template's
 * PART_Items list box can be dragged onto PART_SelectedItems. There it replaces the item shown in
 * the slot under the pointer, at the same index of SelectedItems. UnselectedItems is created from
 * Items on the first Items change. After that it follows single adds and removes, and it is
 * rebuilt by RefreshUnselected after a reset, a new SelectedItems list or a drop. Any change to
 * Items or to ItemsSource clears SelectedItems.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using This.Behaviors.DragAndDrop;
using This.Internal;

namespace Lorvenex.Windows.Controls
{
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(ListBoxItem))]
    public class ItemSlotSelector : ItemsControl
    {
        #region Static Constructor

        static ItemSlotSelector()
        {
            // The callback fires only when the whole list is replaced, not when its contents
            // change.
            SelectedItemsProperty =
                DependencyProperty.Register("SelectedItems",
                typeof(IList),
                typeof(ItemSlotSelector),
                new PropertyMetadata(null, new PropertyChangedCallback(OnSelectedItemsPropertyChanged)));

            SourceItemContainerStyleProperty =
                DependencyProperty.Register("SourceItemContainerStyle",
                typeof(Style),
                typeof(ItemSlotSelector),
                new PropertyMetadata(null));

            TargetItemContainerStyleProperty =
               DependencyProperty.Register("TargetItemContainerStyle",
               typeof(Style),
               typeof(ItemSlotSelector),
               new PropertyMetadata(null));

            // The default panel for the selected side is a StackPanel template, built once and
            // shared by every instance.
            TargetItemsPanelProperty =
               DependencyProperty.Register("TargetItemsPanel",
               typeof(ItemsPanelTemplate),
               typeof(ItemSlotSelector),
               new FrameworkPropertyMetadata(GetDefaultItemsPanelTemplate()));

            TargetItemTemplateProperty =
               DependencyProperty.Register("TargetItemTemplate",
               typeof(DataTemplate),
               typeof(ItemSlotSelector),
               new PropertyMetadata(null));

            // Registered read-only, so only this class can set it, through the key. It stays null
            // until OnItemsChanged first runs.
            UnselectedItemsPropertyKey =
             DependencyProperty.RegisterReadOnly("UnselectedItems", typeof(ObservableCollection<object>), typeof(ItemSlotSelector), new PropertyMetadata(null));

            // Makes the control look up a theme style keyed by ItemSlotSelector, which is where
            // the PART_ elements are expected to come from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ItemSlotSelector),
                                                    new FrameworkPropertyMetadata(typeof(ItemSlotSelector)));
        }

        public ItemSlotSelector()
        {
        }
        #endregion

        #region Bindable Propertys

        public static readonly DependencyProperty SelectedItemsProperty;
        public IList SelectedItems
        {
            get { return (IList)this.GetValue(ItemSlotSelector.SelectedItemsProperty); }
            set { this.SetValue(ItemSlotSelector.SelectedItemsProperty, value); }
        }

        private static readonly DependencyPropertyKey UnselectedItemsPropertyKey;

        /// <summary>
        /// Null before the first Items change. The stored value is an ObservableCollection, so
        /// bound views follow its adds and removes.
        /// </summary>
        public IList<object> UnselectedItems
        {
            get { return (IList<object>)this.GetValue(ItemSlotSelector.UnselectedItemsPropertyKey.DependencyProperty); }
        }


        public static readonly DependencyProperty SourceItemContainerStyleProperty;
        public Style SourceItemContainerStyle
        {
            get { return (Style)this.GetValue(ItemSlotSelector.SourceItemContainerStyleProperty); }
            set { this.SetValue(ItemSlotSelector.SourceItemContainerStyleProperty, value); }
        }

        public static readonly DependencyProperty TargetItemContainerStyleProperty;
        public Style TargetItemContainerStyle
        {
            get { return (Style)this.GetValue(ItemSlotSelector.TargetItemContainerStyleProperty); }
            set { this.SetValue(ItemSlotSelector.TargetItemContainerStyleProperty, value); }
        }

        public static readonly DependencyProperty TargetItemsPanelProperty;
        public ItemsPanelTemplate TargetItemsPanel
        {
            get { return (ItemsPanelTemplate)this.GetValue(ItemSlotSelector.TargetItemsPanelProperty); }
            set { this.SetValue(ItemSlotSelector.TargetItemsPanelProperty, value); }
        }

        public static readonly DependencyProperty TargetItemTemplateProperty;
        public DataTemplate TargetItemTemplate
        {
            get { return (DataTemplate)this.GetValue(ItemSlotSelector.TargetItemTemplateProperty); }
            set { this.SetValue(ItemSlotSelector.TargetItemTemplateProperty, value); }
        }

        /// <summary>
        /// Sealing the template makes it immutable, so no single control can alter the instance
        /// that is shared as the default value of every control.
        /// </summary>
        private static ItemsPanelTemplate GetDefaultItemsPanelTemplate()
        {
            var template = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(StackPanel)));

            template.Seal();
            return template;
        }
        #region SelectedItemsPropertyChanged

        private static void OnSelectedItemsPropertyChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            if (sender is ItemSlotSelector)
            {
                ((ItemSlotSelector)sender).OnSelectedItemsChanged(
                    (IList)e.NewValue,
                    (IList)e.OldValue);
            }
        }
        #endregion

        #endregion

        #region Private Field
        private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }
        #endregion

        #region Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // PART_Items is the drag source. If the template does not contain it, no drag can
            // start.
            var itemsPanelListBox = GetTemplateChild("PART_Items") as ListBox;
            if (itemsPanelListBox != null)
            {

                itemsPanelListBox.PreviewMouseLeftButtonDown += ItemsListBox_PreviewMouseLeftButtonDown;
            }
            AttachPreviewDropToSlots();
        }



        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            // Any change to Items first empties the current selection, when a selection list
            // exists.
            SelectedItems?.Clear();

            // The first call copies every item in Items into a new UnselectedItems and returns, so
            // the action of that first event is not processed. Later adds are appended at the end,
            // not at their position in Items.
            if (UnselectedItems == null)
            {
                ObservableCollection<object> source = new ObservableCollection<object>(Items.Cast<object>());
                this.SetValue(ItemSlotSelector.UnselectedItemsPropertyKey, source);
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var item in e.NewItems)
                    {
                        UnselectedItems.Add(item);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems)
                    {
                        UnselectedItems.Remove(item);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    RefreshUnselected();
                    break;
                // Replace and Move leave UnselectedItems unchanged.
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
            }

        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            SelectedItems?.Clear();
        }



        private void OnSelectedItemsChanged(IList newValue, IList oldValue)
        {
            // Before the first Items change, UnselectedItems is null, so the rebuild waits until
            // OnItemsChanged creates the collection.
            if (UnselectedItems != null)
            {
                RefreshUnselected();
            }
        }

        private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    UnselectedItems.Remove(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (var item in e.OldItems)
                {
                    UnselectedItems.Add(item);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                RefreshUnselected();
            }
        }

        /// <summary>
        /// Keeps the order of Items. Contains compares with Equals, so an item equal to a selected
        /// one also counts as selected. UnselectedItems must be non-null; a null SelectedItems
        /// selects nothing.
        /// </summary>
        private void RefreshUnselected()
        {
            UnselectedItems.Clear();
            // For example, with Items [A, B, C, D] and SelectedItems [C, A], UnselectedItems
            // becomes [B, D].
            foreach (var item in Items.Cast<object>().Where(r => SelectedItems == null || !SelectedItems.Contains(r)))
            {
                UnselectedItems.Add(item);
            }
        }
        #endregion

        #region Private Event



        /// <summary>
        /// The drag carries the item that was already selected when the button went down, not
        /// necessarily the one under the cursor, in the DropContext that Slot_PreviewDrop reads.
        /// With no selection nothing starts. DoDragDrop returns only after the drop ends.
        /// </summary>
        private void ItemsListBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var selectedItem = (sender as ListBox)?.SelectedItem;
            if (selectedItem != null)
            {
                // The data is stored under the DropContext type as its format key, which is the
                // key Slot_PreviewDrop reads back. Only the Move effect is offered.
                DragDrop.DoDragDrop((ListBox)sender, new DataObject(typeof(DropContext), DragDropManager.CreateDefaultDragContext(selectedItem)), DragDropEffects.Move);
            }
        }


        private void Slot_PreviewDrop(object sender, DragEventArgs e)
        {
            // Only the first entry of the context's source data is used as the dropped item.
            object data = ((DropContext)e.Data.GetData(typeof(DropContext))).SourceData.First().Data;
            if ((ItemsControl)sender != null)
            {
                var originalSource = e.OriginalSource as DependencyObject;
                // The slot is taken to be the ContentPresenter above the element hit by the drop,
                // or, if there is none, one below it. Its Content is the item that currently fills
                // that slot.
                ContentPresenter sourcePresenter = VisualTreeHelperEx.GetParent<ContentPresenter>(originalSource) ?? VisualTreeHelperEx.GetDescendant(originalSource, d => d is ContentPresenter) as ContentPresenter;
                if (sourcePresenter != null)
                {
                    var oldData = sourcePresenter.Content;
                    // Example: with SelectedItems [X, Y, Z] and W dropped on the slot showing Y,
                    // the index is 1. RemoveAt and then Insert at that index give [X, W, Z]. The
                    // rebuild then puts Y back among the unselected items and takes W out. If the
                    // presenter's content is not in SelectedItems, the index is -1 and the drop
                    // changes nothing.
                    var index = SelectedItems.IndexOf(oldData);
                    if (index >= 0)
                    {
                        SelectedItems.RemoveAt(index);
                        SelectedItems.Insert(index, data);
                        RefreshUnselected();
                    }
                }
            }
        }

        private void AttachPreviewDropToSlots()
        {
            for (int i = 0; i < 6; i++)
            {
                if (GetTemplateChild("PART_SelectedItems") is FrameworkElement frameworkElement)
                {
                    // The element receives drag-and-drop events only when AllowDrop is true.
                    frameworkElement.AllowDrop = true;
                    frameworkElement.Drop += Slot_PreviewDrop;
                    frameworkElement.DragEnter += Slot_DragEnter;
                    frameworkElement.DragOver += Slot_DragOver;
                }
            }
        }

        private void Slot_DragOver(object sender, DragEventArgs e)
        {
            // Reporting Move on every drag-over lets the drop go ahead with the move cursor.
            // Marking the event handled stops it from bubbling to ancestors that could change the
            // effect.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;
        }

        private void Slot_DragEnter(object sender, DragEventArgs e)
        {
            // Handling DragEnter likewise keeps ancestors from acting on the drag entering the
            // slot area.
            e.Handled = true;
        }
        #endregion
    }
}
