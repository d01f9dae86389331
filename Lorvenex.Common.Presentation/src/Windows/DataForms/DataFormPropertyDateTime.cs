/*
 * Form property for DateTime values; the base DataFormProperty<DateTime> does the work, and the
 * constructor matches the signature the generic factory invokes.
 */
using System;
using System.Linq.Expressions;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyDateTime : DataFormProperty<DateTime>
    {
        public DataFormPropertyDateTime(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
