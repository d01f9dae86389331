/*
 * Form property for bool? values. A generic factory for bool? matches only a declared type of
 * exactly bool?, so plain bool properties do not match it.
 */
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyNullableBool : DataFormProperty<bool?>
    {
        public DataFormPropertyNullableBool(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
