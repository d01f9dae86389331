/*
 * Form property typed as a non-nullable SByte; it adds no behavior and forwards every constructor
 * argument to the generic base.
 */
using System;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertySByte : DataFormProperty<SByte>
    {
        public DataFormPropertySByte(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
