/*
 * Form property typed as a nullable Int16; it adds no behavior of its own and forwards every
 * constructor argument to the generic base.
 */
using System;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyNullableInt16 : DataFormProperty<Int16?>
    {
        public DataFormPropertyNullableInt16(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
