/*
 * Form property for long values; the base DataFormProperty<long> does the work, and this class
 * only supplies the expected five-argument constructor.
 */
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyInt64 : DataFormProperty<long>
    {
        public DataFormPropertyInt64(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
