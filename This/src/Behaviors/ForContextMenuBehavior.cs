using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace This.Behaviors
{
    /// <summary>
    /// This class is a behavior for FrameworkElements.  It handles the ContextMenu.
    /// </summary>
    public class ForContextMenuBehavior : Behavior<FrameworkElement>
    {
        #region Set Focus To Item Property
        /// <summary>
        /// This property dictates if the element receives focus on a right click.
        /// </summary>
        public bool SetFocusToItem { get; set; }
        #endregion

        /// <summary>
        /// We do not want to handle the right click event.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            if (AssociatedObject != null)
                AssociatedObject.PreviewMouseRightButtonDown += OnPreviewMouseRightButtonDown;
        }

        /// <summary>
        /// We do not want to handle the right click event.
        /// </summary>
        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
                AssociatedObject.PreviewMouseRightButtonDown -= OnPreviewMouseRightButtonDown;

            base.OnDetaching();
        }

        /// <summary>
        /// This method is used to override the mouse right button press.
        /// </summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e">The event arguments</param>
        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The element the behavior is attached to is focused, not the element under the mouse
            // that raised the event.
            var item = AssociatedObject;

            if (SetFocusToItem && item != null)
            {
                item.Focus();
            }

            // Marking the preview event handled stops the right-button press from going any
            // further, whether or not focus was moved.
            e.Handled = true;
        }
    }
}
