using This.Data;

namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// Form field for a non-nullable UInt32 property; negative input can't be held.
    /// </summary>
    public class DataFormPropertyUInt32 : DataFormProperty<uint>
    {
        public DataFormPropertyUInt32(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {

        }
    }
}
