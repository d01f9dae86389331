/*
 * Lets a set of CommandBinding objects be attached to an element through an attached property,
 * from markup or code. Each time the value is replaced, the change callback removes the previous
 * set's bindings from the element's CommandBindings and adds the new set's bindings.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace This.Commands
{
    public class CommandBindingSink
    {
        public static readonly DependencyProperty CommandBindingsProperty =
           DependencyProperty.RegisterAttached(
             "CommandBindings", typeof(IEnumerable<CommandBinding>), typeof(CommandBindingSink),
             new FrameworkPropertyMetadata(null, OnCommandBindingsChanged));

        public static IEnumerable<CommandBinding> GetCommandBindings(DependencyObject obj) => (IEnumerable<CommandBinding>)obj.GetValue(CommandBindingsProperty);

        public static void SetCommandBindings(DependencyObject obj, IEnumerable<CommandBinding> value) => obj.SetValue(CommandBindingsProperty, value);

        static void OnCommandBindingsChanged(
            DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The attached property works only on UIElement; on any other DependencyObject this
            // cast throws.
            UIElement element = (UIElement)d;

            // Old bindings are removed before new ones are added, so a binding found in both sets
            // stays on the element. Setting null only removes.
            if (e.OldValue is IEnumerable<CommandBinding> oldBindings)
            {
                foreach (CommandBinding binding in oldBindings)
                    element.CommandBindings.Remove(binding);
            }

            if (e.NewValue is IEnumerable<CommandBinding> newBindings)
            {
                foreach (CommandBinding binding in newBindings)
                    element.CommandBindings.Add(binding);
            }
        }
    }
}
