/*
 * Form property that lets the user pick one value from a fixed list. Each item is wrapped with a
 * Header property. Value maps between the wrapped item and the underlying property value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using This.Data;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyValues : DataFormProperty
    {
        public ObjectExtensionCollection Values { get; private set; }

        public DataFormPropertyValues(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label, IEnumerable<object> values) 
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            Values = new ObjectExtensionCollection();
            // Every item gets a Header, taken from IValueDescription.GetHeader when the item
            // implements it and from ToString otherwise.
            Values.ForType<object>().ExtendsWithProperty("Header", GetHeader);
            Values.ItemsSource = values;
        }

        public IObjectExtension Value
        {
            get
            {
                var value = PropertyDescriptor.GetValue(DataSourceExtension);
                // Finds the first item whose unwrapped value equals the current property value.
                // For example, a property holding 3 matches ValueDescription(3, "Three"). Boxed
                // Equals is type-sensitive, so an int 3 does not match a long 3. If nothing
                // matches, the result is null.
                return this.Values.FirstOrDefault(o => (value == null && GetValue(o, 0) == null) || (value != null && value.Equals(GetValue(o, 0))));
            }
            set
            {
                // The order matters: the value is written first, then listeners are told, then the
                // factory is notified, so both see the new value.
                PropertyDescriptor.SetValue(DataSourceExtension, GetValue(value, 0));
                RaisePropertyChanged(() => this.Value);
                DataFormSource.Factory.OnPropertyChanged(this);
            }
        }

        private string GetHeader(object item)
        {
            var valueDescription = item as IValueDescription;
            if (valueDescription != null)
            {
                return valueDescription.GetHeader();
            }

            return item?.ToString();
        }

        /// <summary>
        /// Unwraps an IValueDescription to its GetValue result. Any other item is returned as is,
        /// and a null item gives defaultValue.
        /// </summary>
        private object GetValue(IObjectExtension item, object defaultValue)
        {
            if (item == null)
            {
                return defaultValue;
            }
            var o = item?.GetSourceItem() as IValueDescription;
            if (o != null)
            {
                return o.GetValue();
            }
            return item.GetSourceItem();
        }
    }
}
