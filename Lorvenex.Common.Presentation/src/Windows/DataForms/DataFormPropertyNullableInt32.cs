/*
 * Form property typed as a nullable Int32; it adds no behavior of its own and forwards every
 * constructor argument to the generic base.
 */
using System;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyNullableInt32 : DataFormProperty<Int32?>
    {
        public DataFormPropertyNullableInt32(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
