/*
 * Picks DataFormPropertyEnum only when the origin descriptor's declared type is an enum. A
 * nullable enum property is not picked, because Nullable<T> is not an enum. This is the same check
 * that the property's constructor repeats.
 */
namespace Lorvenex.Windows.DataForms
{
    using This.Data;
    using This.Internal;

    public class DataFormPropertyEnumFactory : DataFormPropertyFactory
    {
        public override bool CanCreate(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource,
            object dataSource, IObjectExtension dataSourceExtension)
        {
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(descriptorSource.GetOriginDescriptor());

            return descriptorSource.GetOriginDescriptor().PropertyType.IsEnum;
        }

        protected override DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
        {
            return new DataFormPropertyEnum(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label);
        }
    }
}
