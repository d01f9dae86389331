/*
 * Wraps one readable property of a source object so a view can bind to it. Create turns a property
 * marked with SketchPropertyAttribute into a wrapper: it first asks the ISketchPropertyFactory
 * instances from the service locator, then falls back to a text wrapper for simple scalars and
 * enums or a complex wrapper for class-typed properties. CreateBinding later binds a target to the
 * property, with the direction taken from CanRead and CanWrite.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using This.Internal;
using This.ServiceLocation;
using This.ViewModels;

namespace This.Prototyping
{
    public class SketchProperty : NotificationObject
    {
        public SketchProperty(object source, object header, PropertyInfo propertyInfo)
        {
            Guard.ThrowArgumentNullException(source, "source");
            Guard.ThrowArgumentNullException(header, "header");
            Guard.ThrowArgumentNullException(propertyInfo, "propertyInfo");
            Source = source;
            Header = header;
            PropertyInfo = propertyInfo;
            // Both flags require a public accessor, because GetSetMethod and GetGetMethod without
            // arguments return null for non-public ones; a private setter therefore leaves
            // CanWrite false.
            CanWrite = PropertyInfo.CanWrite;
            if (CanWrite)
                CanWrite = PropertyInfo.GetSetMethod() != null;
            CanRead = PropertyInfo.CanRead;
            if (CanRead)
                CanRead = PropertyInfo.GetGetMethod() != null;
        }

        public object Source { get; private set; }
        public object Header { get; private set; }
        public PropertyInfo PropertyInfo { get; private set; }
        public bool CanRead { get; private set; }
        public bool CanWrite { get; protected set; }

        internal static SketchProperty Create(object source, SketchPropertyAttribute attribute, PropertyInfo info, bool expandLocalProperty)
        {
            if (attribute == null || source == null || info == null)
                return null;

            if (!info.CanRead || info.MemberType != MemberTypes.Property)
                return null;

            // The header falls back to the property name when the attribute gives none.
            var header = attribute.Header ?? info.Name;


            if (ServiceLocator.Current != null)
            {

                IEnumerable<ISketchPropertyFactory> factories = ServiceLocator.Current.GetAllInstances<ISketchPropertyFactory>();
                if (factories != null)
                {


                    // The first non-null result in enumeration order wins, and it pre-empts all
                    // built-in handling below.
                    foreach (ISketchPropertyFactory factory in factories)
                    {
                        var prop = factory.Create(source, attribute, info, expandLocalProperty);
                        if (prop != null)
                            return prop;
                    }
                }

            }

            // Simple scalars, their nullable forms and enums become text wrappers; other value
            // types, such as long or double, fall through and get no wrapper.
            if (info.PropertyType == typeof(string) | info.PropertyType == typeof(int) | info.PropertyType == typeof(bool) |
                info.PropertyType == typeof(ushort) | info.PropertyType == typeof(uint) | info.PropertyType == typeof(byte) |
                info.PropertyType == typeof(float) |
                info.PropertyType == typeof(int?) | info.PropertyType == typeof(bool?) | info.PropertyType == typeof(ushort?) | info.PropertyType == typeof(uint?) | info.PropertyType == typeof(byte?) | info.PropertyType == typeof(float?) |
                info.PropertyType.IsEnum)
            {
                var item = new SketchTextProperty(source, header, info);
                // Enums are always made read-only, as is any property whose attribute sets
                // ReadyOnly.
                if (attribute.ReadyOnly == true || info.PropertyType.IsEnum)
                    item.CanWrite = false;
                return item;
            }

            // Non-indexed class-typed properties with a public getter are read once here, and that
            // value is handed to a complex wrapper marked read-only.
            if (info.PropertyType.IsClass && info.GetGetMethod() != null && info.GetIndexParameters().Length == 0)
            {
                object subItem = info.GetGetMethod().Invoke(source, null);
                return new SketchComplexProperty(source, header, info, subItem, expandLocalProperty) { CanWrite = false };
            }

            return null;
        }

        public virtual object CreateBinding(IServiceProvider serviceProvider, DependencyObject target, DependencyProperty targetProperty)
        {
            Guard.ThrowArgumentNullException(serviceProvider, "serviceProvider");
            Guard.ThrowArgumentNullException(target, "target");
            Guard.ThrowArgumentNullException(targetProperty, "targetProperty");
            // A wrapper with neither a public getter nor a public setter cannot be bound.
            if (CanRead == false && CanWrite == false)
                throw new InvalidOperationException();

            // Binds by property name on Source and pushes edits on every change; the binding is
            // set on the target, and the value ProvideValue yields is returned.
            var binding = new Binding(PropertyInfo.Name);
            binding.Source = Source;
            binding.Mode = GetMode(CanWrite, CanRead);
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            BindingOperations.SetBinding(target, targetProperty, binding);
            return binding.ProvideValue(serviceProvider);
        }

        /// <summary>
        /// Read and write gives TwoWay, write-only gives OneWayToSource, and read-only gives
        /// OneWay.
        /// </summary>
        protected BindingMode GetMode(bool canWrite, bool canRead)
        {
            if (canWrite && canRead)
                return BindingMode.TwoWay;
            if (canWrite)
                return BindingMode.OneWayToSource;
            return BindingMode.OneWay;
        }
    }
}
