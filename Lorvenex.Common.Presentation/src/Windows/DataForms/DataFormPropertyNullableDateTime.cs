/*
 * Form property whose value type is a nullable DateTime; it adds no behavior and only passes its
 * constructor arguments to the generic base.
 */
using System;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyNullableDateTime : DataFormProperty<DateTime?>
    {
        public DataFormPropertyNullableDateTime(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
