/*
 * Form property for int values; it forwards everything to DataFormProperty<int> through the
 * constructor signature that the reflective factory requires.
 */
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyInt32 : DataFormProperty<int>
    {
        public DataFormPropertyInt32(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
