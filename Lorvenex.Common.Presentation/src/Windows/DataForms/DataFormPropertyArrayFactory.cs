/*
 * Selects DataFormPropertyArray only for array properties whose element type is a value type, so
 * int[] or DateTime[] qualify while string[] and object[] do not. The descriptor source and its
 * origin descriptor are guarded before the type is read, and CreateProperty passes every argument
 * through unchanged.
 */
namespace Lorvenex.Windows.DataForms
{
    using This.Data;
    using This.Internal;

    public class DataFormPropertyArrayFactory : DataFormPropertyFactory
    {
        public override bool CanCreate(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension)
        {
            Guard.ThrowArgumentNullException(descriptorSource);
            Guard.ThrowArgumentNullException(descriptorSource.GetOriginDescriptor());

            var propertyType = descriptorSource.GetOriginDescriptor().PropertyType;
            return (propertyType.IsArray && propertyType.HasElementType && propertyType.GetElementType().IsValueType);
        }

        protected override DataFormProperty CreateProperty(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
        {
            return new DataFormPropertyArray(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label);
        }
    }
}
