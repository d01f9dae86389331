/*
 * Form property for bool values; all behaviour lives in DataFormProperty<bool>, and its
 * five-argument constructor matches what the generic factory passes to Activator.CreateInstance.
 */
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyBool : DataFormProperty<bool>
    {
        public DataFormPropertyBool(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
