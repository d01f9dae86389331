/*
 * Form property for short values; it adds nothing to DataFormProperty<short> and keeps the
 * five-argument constructor the generic factory invokes.
 */
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyInt16 : DataFormProperty<short>
    {
        public DataFormPropertyInt16(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
