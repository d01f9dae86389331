/*
 * Serves as the drop-target helper for a single ListBoxItem. While a drag hovers, FillContext
 * scrolls the owning ListBox near its edges at a throttled rate, classifies the pointer as above,
 * below or on the item, and writes the item's and the ListBox's data contexts into the shared
 * DropContext. GetTargetType and FindVisualChild are static helpers, and the last scroll timestamp
 * is the only per-instance state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace This.Behaviors.DragAndDrop
{
    public class DefaultListBoxItemUIElementDropHandler : IUIElementDropHandler
    {
        private DateTime lastScroll;

        public virtual void FillContext(FrameworkElement dropElement, DragEventArgs e, DropContext context,
            bool finalDrop)
        {
            // The drop element must be a ListBoxItem owned by a ListBox, or one of these casts
            // throws.
            var dropElementListBoxItem = (ListBoxItem)dropElement;
            var listbox = (ListBox)ItemsControl.ItemsControlFromItemContainer(dropElementListBoxItem);

            // Auto-scrolling happens only during drag-over, and the final drop call skips it.
            if (!finalDrop)
            {
                AutoScrollOnDrag(listbox, e);
            }

            context.DragTarget = GetTargetType(dropElement, e, dropElementListBoxItem);
            context.TargetData = dropElementListBoxItem.DataContext;
            context.ParentTargetData = listbox.DataContext;
        }

        protected static DragTargetType GetTargetType(FrameworkElement dropElement, DragEventArgs e,
            ListBoxItem listBoxItem)
        {
            var pos = e.GetPosition(listBoxItem);

            // A 4-pixel band at each edge counts as between items: for a 30-pixel-high item, Y=2
            // gives Above, Y=27 gives Below (27 >= 26) and Y=15 gives Self.
            if (pos.Y <= 4)
            {
                return DragTargetType.Above;
            }

            if (pos.Y >= dropElement.ActualHeight - 4)
            {
                return DragTargetType.Below;
            }

            return DragTargetType.Self;
        }

        protected void AutoScrollOnDrag(ListBox sender, DragEventArgs e)
        {
            // Allows one scroll step per 200 ms. The timestamp is reset before the ScrollViewer
            // lookup, so a call that finds no viewer still uses up the slot.
            if (DateTime.Now - lastScroll <= TimeSpan.FromMilliseconds(200))
            {
                return;
            }

            lastScroll = DateTime.Now;

            var scrollViewer = FindVisualChild<ScrollViewer>(sender);

            if (scrollViewer == null)
            {
                return;
            }

            double tolerance = 10;
            var pos = e.GetPosition(sender).Y;
            double delta = 3;

            if (pos < tolerance)
            {
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - delta);
            }
            else if (pos > sender.ActualHeight - tolerance)
            {
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + delta);
            }
        }

        public static TChildItem FindVisualChild<TChildItem>(DependencyObject obj)
            where TChildItem : DependencyObject
        {
            // Searches depth-first in pre-order, so the first match met while descending wins.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is TChildItem)
                {
                    return (TChildItem)child;
                }

                var childOfChild = FindVisualChild<TChildItem>(child);

                if (childOfChild != null)
                {
                    return childOfChild;
                }
            }

            return null;
        }
    }
}
