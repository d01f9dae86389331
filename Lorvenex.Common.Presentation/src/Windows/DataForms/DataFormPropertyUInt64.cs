using This.Data;

namespace Lorvenex.Windows.DataForms
{
    /// <summary>
    /// Form field for a non-nullable UInt64 property; negative input can't be held.
    /// </summary>
    public class DataFormPropertyUInt64 : DataFormProperty<ulong>
    {
        public DataFormPropertyUInt64(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {

        }
    }
}
