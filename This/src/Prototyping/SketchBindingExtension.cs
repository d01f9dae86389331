/*
 * Markup extension that hands binding creation to the SketchProperty found in the target element's
 * DataContext. It returns itself while no usable element or DataContext is there yet, and throws
 * when the context or target has the wrong kind.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace This.Prototyping
{
    public class SketchBindingExtension : MarkupExtension
    {
        public SketchBindingExtension()
        {
        }

        /// <summary>
        /// Returns the extension itself when the target is not a FrameworkElement or its
        /// DataContext is still null; XAML may then evaluate it again later. It throws if the
        /// service provider or target provider is missing, if the target property is not a
        /// DependencyProperty, or if the DataContext is not a SketchProperty.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if(serviceProvider!=null)
            {
                IProvideValueTarget targetProvider = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
                // The as-cast above leaves null for a missing service, so this check is a null
                // test.
                if (targetProvider is IProvideValueTarget)
                {
                    if (targetProvider.TargetObject is FrameworkElement)
                    {
                        if (((FrameworkElement)targetProvider.TargetObject).DataContext != null)
                        {
                            if (targetProvider.TargetProperty is DependencyProperty)
                            {
                                if (((FrameworkElement)targetProvider.TargetObject).DataContext is SketchProperty)
                                {
                                    return ((SketchProperty)((FrameworkElement)targetProvider.TargetObject).DataContext).CreateBinding(serviceProvider, (DependencyObject)targetProvider.TargetObject, (DependencyProperty)targetProvider.TargetProperty);
                                }

                                throw new InvalidOperationException();
                            }
                            throw new InvalidOperationException();
                        }
                        return this;
                    }
                    return this;
                }
                throw new InvalidOperationException();
            }
            throw new InvalidOperationException();
        }
    }
}
