/*
 * A ListBox whose item containers hold back a single press on an already selected item until the
 * button is released. Pressing on a selection therefore leaves it unchanged until release, and
 * leaving the item first cancels the press. The containers also skip the base mouse-enter handling
 * unless SupportMouseEnter is set. With IsAutoDeselect on, a left or right press on the list
 * itself rather than on an item clears SelectedItems, then adds AutoSelectItem when one is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using This.Internal;

namespace Lorvenex.Windows.Controls
{
    public class ListBoxEx : ListBox
    {
        /// <summary>
        /// This container is generated for each item by GetContainerForItemOverride. The
        /// deferSelection field carries a held-back press from OnMouseLeftButtonDown to
        /// OnMouseLeftButtonUp.
        /// </summary>
        class ListBoxItemEx : ListBoxItem
        {

            protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
            {
                // A first press on a selected item is held back. A press on an unselected item, or
                // a double click (ClickCount 2), goes straight to the base handler and selects at
                // once.
                if (e.ClickCount == 1 && IsSelected)
                {
                    deferSelection = true;
                }
                else
                {
                    base.OnMouseLeftButtonDown(e);
                }
            }
            protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
            {
                if (deferSelection)
                {
                    try
                    {
                        // The held-back press logic runs now, with the button-up arguments. The
                        // finally block clears the flag even if that logic throws, so the next
                        // click is not treated as deferred.
                        base.OnMouseLeftButtonDown(e);
                    }
                    finally
                    {
                        deferSelection = false;
                    }
                }

                // The normal button-up handling runs in every case, after any deferred press.
                base.OnMouseLeftButtonUp(e);
            }

            protected override void OnMouseLeave(MouseEventArgs e)
            {
                // Leaving the item drops any held-back press. A press on a selected item followed
                // by a move off it therefore leaves the selection as it was.
                deferSelection = false;
                base.OnMouseLeave(e);
            }

            protected override void OnMouseEnter(MouseEventArgs e)
            {
                // SupportMouseEnter defaults to false, so by default the ListBoxItem's own
                // mouse-enter handling is skipped.
                if (SupportMouseEnter)
                {
                    base.OnMouseEnter(e);
                }
            }

            #region SupportMouseEnter

            public static readonly DependencyProperty SupportMouseEnterProperty;

            public bool SupportMouseEnter
            {
                get { return (bool)GetValue(SupportMouseEnterProperty); }
                set { SetValue(SupportMouseEnterProperty, value); }
            }

            protected virtual void OnSupportMouseEnterChanged(bool newValue, bool oldValue)
            {
            }

            private static void OnSupportMouseEnterChanged(
                DependencyObject sender,
                DependencyPropertyChangedEventArgs e)
            {
                if (sender is ListBoxItemEx)
                {
                    ((ListBoxItemEx)sender).OnSupportMouseEnterChanged(
                        (bool)e.NewValue,
                        (bool)e.OldValue);
                }
            }

            #endregion

            #region Cunstructor

            static ListBoxItemEx()
            {
                SupportMouseEnterProperty = DependencyProperty.Register(
                        "SupportMouseEnter",
                        typeof(bool),
                        typeof(ListBoxItemEx),
                        new UIPropertyMetadata(false, OnSupportMouseEnterChanged));

            }

            public ListBoxItemEx()
            {

            }
            #endregion

            #region Private Fields
            private bool deferSelection = false;//在该对象里，OnMouseLeftButtonDown不执行，只在MouseLeftButtonUp执行。
            #endregion
        }

        #region Override

        /// <summary>
        /// Every generated item gets a ListBoxItemEx, so the deferred press applies across the
        /// whole list.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ListBoxItemEx();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // Runs after the base ListBox handling, so any clear happens after the list has
            // processed the press.
            HandleMouseDown(e);
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);
            HandleMouseDown(e);
        }

        protected virtual void HandleMouseDown(MouseButtonEventArgs e)
        {
            if (this.IsAutoDeselect)
            {
                // Only a press whose original source is the list's ScrollViewer or the ListBox
                // itself counts. A press on an item's content originates from elements inside that
                // item.
                if (e.OriginalSource is ScrollViewer || e.OriginalSource is ListBox)
                {
                    // AutoSelectItem is added after the clear, so when it is set the press leaves
                    // that one item as the whole selection.
                    this.SelectedItems.Clear();
                    if (this.AutoSelectItem != null)
                    {
                        this.SelectedItems.Add(this.AutoSelectItem);
                    }
                }
            }
        }
        #endregion

        #region Public Property

        #region IsAutoDeselect
        public static readonly DependencyProperty IsAutoDeselectProperty;

        public bool IsAutoDeselect
        {
            get { return (bool)GetValue(IsAutoDeselectProperty); }
            set { SetValue(IsAutoDeselectProperty, value); }
        }

        protected virtual void OnIsAutoDeselectChanged(bool newValue, bool oldValue)
        {
        }

        private static void OnIsAutoDeselectChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            if (sender is ListBoxEx)
            {
                ((ListBoxEx)sender).OnIsAutoDeselectChanged(
                    (bool)e.NewValue,
                    (bool)e.OldValue);
            }
        }

        #endregion


        #region AutoSelectItem
        public static readonly DependencyProperty AutoSelectItemProperty;

        public object AutoSelectItem
        {
            get { return GetValue(AutoSelectItemProperty); }
            set { SetValue(AutoSelectItemProperty, value); }
        }

        protected virtual void OnAutoSelectItemChanged(object newValue, object oldValue)
        {
        }

        private static void OnAutoSelectItemChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            if (sender is ListBoxEx)
            {
                ((ListBoxEx)sender).OnAutoSelectItemChanged(
                    e.NewValue,
                    e.OldValue);
            }
        }

        #endregion

        #endregion

        #region 构造函数

        static ListBoxEx()
        {
            // Both properties default to off, with IsAutoDeselect false and AutoSelectItem null,
            // so presses on the list itself change nothing until IsAutoDeselect is turned on.
            IsAutoDeselectProperty = DependencyProperty.Register(
                    "IsAutoDeselect",
                    typeof(bool),
                    typeof(ListBoxEx),
                    new UIPropertyMetadata(false, OnIsAutoDeselectChanged));

            AutoSelectItemProperty = DependencyProperty.Register(
                    "AutoSelectItem",
                    typeof(object),
                    typeof(ListBoxEx),
                    new UIPropertyMetadata(null, OnAutoSelectItemChanged));

        }

        public ListBoxEx()
        {

        } 
        #endregion


    }
}
