/*
 * Chooses DataFormPropertyClass when the property's current value, read through the outer
 * descriptor, is not null and the declared type is neither an array nor any IEnumerable. Because
 * string implements IEnumerable, string properties are rejected here, as are lists and arrays. A
 * property currently holding null also fails, so this factory builds no class entry for it.
 */
using System.Collections;

using This.Data;
using This.Internal;

namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// A factory that creates <see cref="DataFormPropertyClass"/> instances.
    /// </summary>
    public class DataFormPropertyClassFactory : DataFormPropertyFactory
    {
        public override bool CanCreate(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(descriptorSource.GetOuterDescriptor());
            Guard.ThrowArgumentNullException(descriptorSource.GetOriginDescriptor());

            var propertyType = descriptorSource.GetOriginDescriptor().PropertyType;
            // The null test uses the outer descriptor's value, while the type tests use the origin
            // descriptor's declared type.
            return (descriptorSource.GetOuterDescriptor().GetValue(dataSourceExtension) != null
                && !propertyType.IsArray
                && !typeof(IEnumerable).IsAssignableFrom(propertyType));
        }

        protected override DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
        {
            return new DataFormPropertyClass(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label);
        }
    }
}
