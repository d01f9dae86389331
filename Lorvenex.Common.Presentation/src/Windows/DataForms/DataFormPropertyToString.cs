/*
 * Read-only form property that shows its value as text. The base class calls ToString, and the
 * generic subclass swaps in a caller-supplied conversion.
 */
using System;
using This.Data;
using This.Internal;

namespace Lorvenex.Windows.DataForms
{
    public class DataFormPropertyToString : DataFormProperty
    {
        public DataFormPropertyToString(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            IsReadOnly = true;
        }

        public string Value
        {
            get
            {
                // Reads the current value through the descriptor on every access, so nothing is
                // cached between reads.
                return OnGetValue(this.PropertyDescriptor.GetValue(DataSourceExtension));
            }
        }

        protected virtual string OnGetValue(object value)
        {
            // A null value yields null rather than an empty string.
            if (value == null)
            {
                return null;
            }
            return value.ToString();
        }
    }

    public class DataFormPropertyToString<TValue> : DataFormPropertyToString
    {
        private Func<TValue, string> ToStringAction;

        public DataFormPropertyToString(DataFormSource dataFormSource, IOriginPropertyDescriptorSource descriptorSource, object dataSource, IObjectExtension dataSourceExtension, string label, Func<TValue, string> toStringAction)
            : base(dataFormSource, descriptorSource, dataSource, dataSourceExtension, label)
        {
            this.ToStringAction = toStringAction;
        }

        /// <summary>
        /// With no action it falls back to the base null check and ToString. Otherwise the action
        /// receives the value cast to TValue.
        /// </summary>
        protected override string OnGetValue(object value)
        {
            if (ToStringAction == null)
            {
                return base.OnGetValue(value);
            }
            return ToStringAction((TValue)value);
        }
    }
}
