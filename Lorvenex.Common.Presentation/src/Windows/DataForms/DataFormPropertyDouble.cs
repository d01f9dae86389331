/*
 * Form property for double values; it only forwards its five constructor arguments to
 * DataFormProperty<double>, as the reflective factory expects.
 */
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyDouble : DataFormProperty<double>
    {
        public DataFormPropertyDouble(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
