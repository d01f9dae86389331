using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;

namespace This.Behaviors
{
    /// <summary>
    /// Class for creating triggers to bind XAML elements to a C# class.
    /// </summary>
    public class BindingElementBehavior
    {
        #region Binding Property
        /// <summary>
        /// Binding Attached Property
        /// </summary>
        public static readonly DependencyProperty BindingProperty =
            DependencyProperty.RegisterAttached(
                "Binding",
                typeof(object),
                typeof(BindingElementBehavior),
                new FrameworkPropertyMetadata(new object(), OnBindingChanged));

        /// <summary>
        /// Get Binding method for Binding Attached Property
        /// </summary>
        /// <param name="obj">The DependencyOject to get the Binding property from.</param>
        /// <returns>The Binding attached property of the DependencyObject.</returns>
        public static object GetBinding(DependencyObject obj)
        {
            return obj.GetValue(BindingProperty);
        }

        /// <summary>
        /// Set Binding method for Binding Attached Property
        /// </summary>
        /// <param name="obj">The DependencyObject to set the Binding property upon.</param>
        /// <param name="value">The Binding attached property value.</param>
        public static void SetBinding(DependencyObject obj, object value)
        {
            obj.SetValue(BindingProperty, value);
        }

        /// <summary>
        /// Change will take place on Dispatch (behind the scenes change)
        /// </summary>
        /// <param name="d">The DependencyObject.</param>
        /// <param name="e">The event arguments.</param>
        private static void OnBindingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting the property to the element itself re-enters this callback; the guard stops
            // that from queuing another dispatch, so each outside assignment is followed by
            // exactly one reset.
            if (e.NewValue != d)
            {
                FrameworkElement frameworkElement = d as FrameworkElement;
                if (frameworkElement != null)
                {
                    // At ContextIdle the reset runs only after layout and input work, so any
                    // binding on this property sees the new value first and then the element
                    // itself.
                    frameworkElement.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() => { SetBinding(d, d); }));
                }
            }
        }
        #endregion
    }
}
