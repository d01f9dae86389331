/*
 * XAML markup extension that binds the target property one-way to the given path. It also attaches
 * a SelectionOperatorBehavior to the same element, with its Source bound to that same path and
 * relative source. The binding's provided value is what the XAML property receives.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Microsoft.Xaml.Behaviors;
using This.Behaviors;

namespace This.Data
{
    public class SelectableBindingExtension : MarkupExtension
    {
        private string path;

        public RelativeSource RelativeSource { get; set; }

        public SelectableBindingExtension(string path)
        {
            this.path = path;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (target == null) throw new InvalidOperationException();
            var element = target.TargetObject as FrameworkElement;
            // For a target that is not a FrameworkElement, such as a shared template object, the
            // extension returns itself and attaches no behavior.
            if (element == null) return this; //si el objetivo no es un control, abortar.
            var property = target.TargetProperty as DependencyProperty;
            if (property == null) throw new InvalidOperationException();
            var valueBinding = new Binding(path);
            if (RelativeSource != null)
            {
                valueBinding.RelativeSource = RelativeSource;
            }
            valueBinding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(element, property, valueBinding);
            // The element's property was already bound by SetBinding; this result is handed back
            // to the XAML parser as the property value.
            var ret = valueBinding.ProvideValue(serviceProvider);

            // A second, separate binding is built so that the behavior follows the same source as
            // the element's property.
            var opSelBehavior = new SelectionOperatorBehavior();
            var opSelBinding = new Binding(path);
            if (RelativeSource != null)
            {
                opSelBinding.RelativeSource = RelativeSource;
            }
            opSelBinding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(opSelBehavior, SelectionOperatorBehavior.SourceProperty, opSelBinding);
            Microsoft.Xaml.Behaviors.Interaction.GetBehaviors(element).Add(opSelBehavior);

            return ret;
        }
    }
}
