/*
 * Form property typed as a nullable Guid; it adds no behavior of its own and forwards every
 * constructor argument to the generic base.
 */
using System;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyNullableGuid : DataFormProperty<Guid?>
    {
        public DataFormPropertyNullableGuid(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
