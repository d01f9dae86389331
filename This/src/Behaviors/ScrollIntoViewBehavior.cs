/*
 * Scrolls a ListBox or DataGrid to its newly selected item when exactly one item is selected and
 * nothing was deselected in the same change. By default only the first SelectionChanged after
 * attach can scroll, unless the static ScrollAlways is set. Other Selector types are ignored.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace This.Behaviors
{
    public class ScrollIntoViewBehavior : Behavior<Selector>
    {
        public bool OnlyFirstOne { get; set; } = true;
        /// <summary>
        /// Static, so setting it changes the behavior of every instance at once.
        /// </summary>
        public static bool ScrollAlways { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();

            if (AssociatedObject != null)
                AssociatedObject.SelectionChanged += OnSelectionChanged;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
                AssociatedObject.SelectionChanged -= OnSelectionChanged;

            base.OnDetaching();
        }

        private bool over;

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!ScrollAlways && OnlyFirstOne && over)
                return;

            // Set before the checks below, so the first event uses up the one-time allowance even
            // when it ends up scrolling nothing.
            over = true;

            if (AssociatedObject is ListBox listbox)
            {
                if (listbox == null || listbox.SelectedItem == null || listbox.SelectedItems.Count != 1)
                    return;

                if (e.RemovedItems.Count != 0)
                    return;

                listbox.ScrollIntoView(AssociatedObject.SelectedItem);
                listbox.UpdateLayout();
            }
            else
            {
                var selector = AssociatedObject;

                if (selector is DataGrid datagrid)
                {
                    if (datagrid == null || datagrid.SelectedItem == null || datagrid.SelectedItems.Count != 1)
                        return;

                    if (e.RemovedItems.Count != 0)
                        return;

                    datagrid.UpdateLayout();

                    // The DataGrid scroll is queued at Background priority after a layout pass.
                    // The selected item is read again when the queued work runs, and nothing
                    // happens if the selection was cleared in the meantime.
                    System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Action(() =>
                    {
                        if (AssociatedObject.SelectedItem != null)
                            datagrid.ScrollIntoView(AssociatedObject.SelectedItem);
                    }));
                }
            }
        }
    }
}
