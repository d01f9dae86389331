/*
 * Form property typed as a nullable UInt64; it adds no behavior of its own and forwards every
 * constructor argument to the generic base.
 */
using System;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyNullableUInt64 : DataFormProperty<UInt64?>
    {
        public DataFormPropertyNullableUInt64(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
