/*
 * Presents an enum property as a pick list of every declared value of its type. Values holds the
 * boxed enum values, each given a Header from Display.GetEnumHeader or, when that is empty, from
 * the value's ToString. Value finds the list item equal to the property's current value. Setting
 * Value writes the choice back, raises the change and notifies the form's factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Lorvenex.Windows.DataForms
{
    using This.Data;

    /// <summary>
    /// An enum property.
    /// </summary>
    public class DataFormPropertyEnum : DataFormProperty
    {
        /// <summary>
        /// Gets a collection of posible values.
        /// </summary>
        public ObjectExtensionCollection Values { get; private set; }


        public DataFormPropertyEnum(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension,
            string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            // A nullable enum property fails this test, since Nullable<T> is not itself an enum
            // type.
            if (!descriptorSource.GetOriginDescriptor().PropertyType.IsEnum)
            {
                throw new ArgumentException("Enum type expected.");
            }

            this.Values = new ObjectExtensionCollection();
            this.Values.ForType<object>().ExtendsWithProperty(nameof(ValueDescriptionExtension.Header), GetHeader);
            // ToList runs the lazy GetValues sequence once, so the list is not re-enumerated on
            // each access.
            this.Values.ItemsSource = GetValues(descriptorSource.GetOriginDescriptor().PropertyType).ToList();
        }


        /// <summary>
        /// Gets or sets the current enum value.
        /// </summary>
        public IObjectExtension Value
        {
            get
            {
                var value = PropertyDescriptor.GetValue(DataSourceExtension);
                // Equality compares boxed enum values, so a value not declared in the enum, such
                // as an undeclared flags combination, matches no item and the getter returns null.
                return Values.FirstOrDefault(o => IsEqualValues(o.GetSourceItem(), value));
            }

            set
            {
                // A null selection writes 0 rather than null.
                PropertyDescriptor.SetValue(DataSourceExtension, value != null ? value.GetSourceItem() : 0);
                RaisePropertyChanged(() => this.Value);

                this.DataFormSource.Factory.OnPropertyChanged(this);
            }
        }



        private IEnumerable<object> GetValues(Type enumType)
        {
            foreach (var value in enumType.GetEnumValues())
            {
                yield return value;
            }
        }

        protected string GetHeader(object value)
        {
            var header = Lorvenex.DataAnnotations.Display.GetEnumHeader(value);
            return !string.IsNullOrEmpty(header) ? header : value?.ToString();
        }

        /// <summary>
        /// Two nulls count as equal, and exactly one null counts as unequal; otherwise Equals
        /// decides.
        /// </summary>
        private bool IsEqualValues(object value1, object value2)
        {
            if (value1 == null && value2 == null)
            {
                return true;
            }

            if (value1 == null || value2 == null)
            {
                return false;
            }
            return value1.Equals(value2);
        }
    }
}
