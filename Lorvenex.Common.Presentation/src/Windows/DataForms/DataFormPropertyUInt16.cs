using System;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// Form field for a non-nullable UInt16 property, holding values from 0 to 65535.
    /// </summary>
    public class DataFormPropertyUInt16 : DataFormProperty<UInt16>
    {
        public DataFormPropertyUInt16(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {

        }
    }
}
