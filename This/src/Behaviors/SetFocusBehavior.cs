/*
 * Moves keyboard focus to an element when the attached Focus property becomes true, waiting for
 * Loaded if the element is not yet loaded.
 */
using System;
using System.Windows;

namespace This.Behaviors;

public class SetFocusBehavior
{
    public static readonly DependencyProperty FocusProperty =
        DependencyProperty.RegisterAttached(
            "Focus",
            typeof(bool),
            typeof(SetFocusBehavior),
            new FrameworkPropertyMetadata(false, OnFocusChanged));

    public static bool GetFocus(DependencyObject obj)
    {
        return (bool)obj.GetValue(FocusProperty);
    }

    public static void SetFocus(DependencyObject obj, bool value)
    {
        obj.SetValue(FocusProperty, value);
    }

    private static void OnFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Only a change to true acts. Setting false, or setting true while it is already true,
        // triggers no focus.
        if (!true.Equals(e.NewValue))
        {
            return;
        }

        if (d is FrameworkElement element && !element.IsLoaded)
        {
            element.Loaded += OnLoaded;
            return;
        }

        (d as FrameworkElement)?.Focus();
    }

    private static void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not FrameworkElement element)
        {
            return;
        }

        // Focuses once now and again at Render priority, then detaches so the handler runs only on
        // the first load.
        element.Focus();
        element.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Render,
            new Action(() => element.Focus()));

        element.Loaded -= OnLoaded;
    }
}
