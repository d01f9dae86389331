/*
 * XAML markup extension that binds the target dependency property to the Visibility of one named
 * capability. The capability is read from the RoleManager taken from the service locator. It
 * follows the same target checks as the Enabled extension, but has no inversion option.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using This.ServiceLocation;

namespace Lorvenex.Security
{
    public class CapabilityVisibilityBindingExtension : MarkupExtension
    {
        private string path;

        public CapabilityVisibilityBindingExtension(string path)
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

            var target = provideValueTarget.TargetObject as FrameworkElement;
            // A target that is not a FrameworkElement, as in templates, gets the extension back so
            // WPF can apply it later.
            if (target == null)
                return this;

            var property = provideValueTarget.TargetProperty as DependencyProperty;
            if (property == null)
                throw new InvalidOperationException();

            // Names missing from the active set resolve to Collapsed. Capabilities built from
            // current roles are Visible.
            var binding = new Binding("Capabilities[" + path + "].Visibility");

            var capabilityManager = ServiceLocator.Current.GetInstance<RoleManager>();
            binding.Source = capabilityManager;
            binding.Mode = BindingMode.OneWay;

            BindingOperations.SetBinding(target, property, binding);

            return binding.ProvideValue(serviceProvider);
        }
    }
}
