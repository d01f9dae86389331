/*
 * Gives keyboard focus to an element when its attached IsEnabled property turns true, deferring to
 * the element's first Loaded event if it has not loaded yet.
 */
using System;
using System.Windows;

namespace This.Behaviors;

public class SetFocusIfEnabledBehavior
{
    public static readonly DependencyProperty IsEnabledProperty =
        DependencyProperty.RegisterAttached(
            "IsEnabled",
            typeof(bool),
            typeof(SetFocusIfEnabledBehavior),
            new FrameworkPropertyMetadata(false, OnValueChanged));

    public static bool GetIsEnabled(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsEnabledProperty);
    }

    public static void SetIsEnabled(DependencyObject obj, bool value)
    {
        obj.SetValue(IsEnabledProperty, value);
    }

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (!true.Equals(e.NewValue))
        {
            return;
        }

        // Targets that are not FrameworkElements fall through to the null-conditional call and are
        // left unfocused.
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

        // The second Focus call is queued at Render priority after the immediate one. The handler
        // is then removed, so later reloads do not refocus.
        element.Focus();
        element.Dispatcher.BeginInvoke(
            System.Windows.Threading.DispatcherPriority.Render,
            new Action(() => element.Focus()));

        element.Loaded -= OnLoaded;
    }
}
