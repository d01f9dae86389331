/*
 * Form property typed as a nullable DateTimeOffset; it adds no behavior and forwards every
 * constructor argument unchanged to the generic base class.
 */
using System;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyNullableDateTimeOffset : DataFormProperty<DateTimeOffset?>
    {
        public DataFormPropertyNullableDateTimeOffset(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
        }
    }
}
