/*
 * Form property for byte? values. A generic factory for byte? matches only a declared type of
 * exactly byte?, so plain byte properties do not match it.
 */
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyNullableByte : DataFormProperty<byte?>
    {
        public DataFormPropertyNullableByte(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
