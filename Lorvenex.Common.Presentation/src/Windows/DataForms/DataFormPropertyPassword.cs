/*
 * String form property that differs from DataFormPropertyString only by its own type; it forwards
 * all constructor arguments to the generic base.
 */
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyPassword : DataFormProperty<string>
    {
        public DataFormPropertyPassword(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
