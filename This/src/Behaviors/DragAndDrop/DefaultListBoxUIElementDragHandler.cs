/*
 * Builds the drag payload for a ListBox. GetDragData rejects drags that start on a scrollbar or on
 * the ScrollViewer itself. Otherwise it maps each selected item to its realized ListBoxItem and
 * records that container's DataContext. Alongside it goes the data context of the nearest
 * enclosing ListBoxItem, or the ListBox's own when there is none. FindVisual locates containers,
 * including inside nested ItemsControls, and FindContainer walks up the visual tree to find the
 * enclosing parent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace This.Behaviors.DragAndDrop
{
    /// <summary>
    /// Muss auf die Listbox angewendet werden.
    /// </summary>
    public class DefaultListBoxUIElementDragHandler : IUIElementDragHandler
    {
        public DropContext GetDragData(FrameworkElement dragElement, MouseEventArgs e)
        {
            var dropContext = new DropContext();

            // Marking the context canceled makes the manager return without calling DoDragDrop, so
            // dragging a scrollbar thumb keeps working.
            if (IsMouseOverScrollbar(dragElement, e.GetPosition(dragElement)) ||
                e.OriginalSource is ScrollViewer)
            {
                dropContext.IsCanceled = true;

                return dropContext;
            }

            var items = GetSelectedVisuals((ListBox)dragElement);

            // Selected items without a realized container are already left out by
            // GetSelectedVisuals. Here, entries with a null data context or a null parent context
            // are skipped as well, so SourceData may end up empty.
            dropContext.SourceData = items
                .Where(i => i != null)
                .Select(i => new {i, p = GetParentDataContext((ListBox)dragElement, i)})
                .Where(a => a.p != null && a.i.DataContext != null)
                .Select(a => new DropContextSource {Data = a.i.DataContext, ParentData = a.p}).ToList();

            dropContext.Effects = DragDropEffects.Copy | DragDropEffects.Move;

            return dropContext;
        }

        public object GetParentDataContext(ListBox listBox, ListBoxItem listBoxItem)
        {
            var parent = FindContainer<ListBoxItem>(listBox, listBoxItem);

            if (parent != null)
            {
                return parent.DataContext;
            }

            return listBox.DataContext;
        }

        /// <summary>
        /// Starts at the parent of source, so source itself is never returned. Returns null on
        /// reaching self, a null element or a parent that is not a FrameworkElement.
        /// </summary>
        private T FindContainer<T>(FrameworkElement self, FrameworkElement source)
            where T : class
        {
            if (source == self)
            {
                return null;
            }

            if (source == null)
            {
                return null;
            }

            if (VisualTreeHelper.GetParent(source) is not FrameworkElement parent)
            {
                return null;
            }

            if (parent is T container)
            {
                return container;
            }

            return FindContainer<T>(self, parent);
        }

        protected IEnumerable<ListBoxItem> GetSelectedVisuals(ListBox dragElement)
        {
            if (dragElement.SelectedItems == null)
            {
                return [];
            }

            var items = new List<ListBoxItem>();

            foreach (var selectedItem in dragElement.SelectedItems)
            {
                var visual = FindVisual(dragElement, selectedItem);

                if (visual != null)
                {
                    items.Add(visual);
                }
            }

            return items;
        }

        protected static bool IsMouseOverScrollbar(object sender, Point mousePosition)
        {
            if (sender is Visual)
            {
                var hit = VisualTreeHelper.HitTest(sender as Visual, mousePosition);

                if (hit == null)
                {
                    return false;
                }

                var depObj = hit.VisualHit;

                // Walks up from the hit element, using the visual parent for 2D and 3D visuals and
                // the logical parent otherwise, since VisualTreeHelper only accepts visuals.
                while (depObj != null)
                {
                    if (depObj is ScrollBar)
                    {
                        return true;
                    }

                    depObj = depObj is Visual || depObj is Visual3D
                        ? VisualTreeHelper.GetParent(depObj)
                        : LogicalTreeHelper.GetParent(depObj);
                }
            }

            return false;
        }

        /// <summary>
        /// Findet die tatsächlich angezeigte UI Repräsentation des ordnalen Elements im übergebenen Item Control.
        /// </summary>
        protected ListBoxItem FindVisual(ItemsControl control, object item)
        {
            if (control == null)
            {
                return null;
            }

            // Wurde das Item bereits erstellt
            if (control.ItemContainerGenerator.ContainerFromItem(item) is ListBoxItem i)
            {
                return i;
            }

            // Rekursiv entlang des logischen Baumes in die Ebene suchen
            foreach (var sub in control.Items)
            {
                if (control.ItemContainerGenerator.ContainerFromItem(sub) is ItemsControl subItem)
                {
                    i = FindVisual(subItem, item);

                    if (i != null)
                    {
                        return i;
                    }
                }
            }

            return null;
        }
    }
}
