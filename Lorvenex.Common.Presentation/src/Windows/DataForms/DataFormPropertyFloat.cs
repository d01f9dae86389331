/*
 * Form property for float values; it forwards its constructor arguments to DataFormProperty<float>
 * in the shape the generic factory creates by reflection.
 */
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyFloat : DataFormProperty<float>
    {
        public DataFormPropertyFloat(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
