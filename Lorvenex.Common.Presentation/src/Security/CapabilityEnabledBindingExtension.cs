/*
 * XAML markup extension that binds the target dependency property to the Enabled flag of one named
 * capability. The capability is read from the RoleManager taken from the service locator, and the
 * value is optionally inverted. The binding is OneWay with the RoleManager as its source, so the
 * target follows that manager's Capabilities set.
 */
using System;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Data;
using This.Converter;
using This.ServiceLocation;

namespace Lorvenex.Security
{
    public class CapabilityEnabledBindingExtension : MarkupExtension
    {
        private string path;

        public bool Invert { get; set; }

        public CapabilityEnabledBindingExtension(string path)
        {
            this.path = path;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            IProvideValueTarget provideValueTarget = null;
            if (serviceProvider != null)
                provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;

            if (provideValueTarget == null)
                throw new InvalidOperationException();

            // Returning the extension itself for a target that is not a FrameworkElement is the
            // usual WPF way to defer evaluation, as happens inside templates.
            var target = provideValueTarget.TargetObject as FrameworkElement;
            if (target == null)
                return this;

            var property = provideValueTarget.TargetProperty as DependencyProperty;
            if (property == null)
                throw new InvalidOperationException();

            // For path Print the binding path is Capabilities[Print].Enabled. The name goes
            // unquoted into the indexer, so an unknown name resolves to a disabled capability.
            var binding = new Binding("Capabilities[" + path + "].Enabled");
            if (Invert)
                binding.Converter = new IsNotConverter();

            var capabilityManager = ServiceLocator.Current.GetInstance<RoleManager>();
            binding.Source = capabilityManager;
            binding.Mode = BindingMode.OneWay;

            // The binding is attached here explicitly, and its ProvideValue result is also
            // returned to the XAML parser for the same property.
            BindingOperations.SetBinding(target, property, binding);

            return binding.ProvideValue(serviceProvider);
        }
    }
}
