/*
 * Chooses DataFormPropertyEnumerable when the property's current value, read through the outer
 * descriptor, is not null and its declared type implements IEnumerable but is not string. Strings
 * are excluded explicitly, since string is an IEnumerable of char. Arrays such as int[] also pass
 * this test, as they pass the array factory's test.
 */
using System.Collections;

using This.Data;
using This.Internal;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyEnumerableFactory : DataFormPropertyFactory
    {
        public override bool CanCreate(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(descriptorSource.GetOuterDescriptor());
            Guard.ThrowArgumentNullException(descriptorSource.GetOriginDescriptor());

            var propertyType = descriptorSource.GetOriginDescriptor().PropertyType;
            return (descriptorSource.GetOuterDescriptor().GetValue(dataSourceExtension) != null
                && propertyType != typeof(string)
                && (typeof(IEnumerable).IsAssignableFrom(propertyType)));
        }

        protected override DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
        {
            return new DataFormPropertyEnumerable(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label);
        }
    }


}
