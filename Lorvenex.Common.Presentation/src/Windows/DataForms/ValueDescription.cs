/*
 * Pairs a value with its display header for selection lists. Equality requires the same runtime
 * type, equal values and identical header text.
 */
using System;

namespace Lorvenex.Windows.DataForms
{
    public class ValueDescription : IValueDescription
    {
        public object Value { get; set; }

        public string Header { get; set; }

        public ValueDescription()
        {
        }

        public ValueDescription(object value, string header)
        {
            Value = value;
            Header = header;
        }

        public string GetHeader()
        {
            return Header;
        }

        public object GetValue()
        {
            return Value;
        }

        /// <summary>
        /// Uses the static object.Equals for Value, so null values compare without error. Headers
        /// compare with ordinal string equality.
        /// </summary>
        protected bool Equals(ValueDescription other)
        {
            return Equals(Value, other.Value) && Header == other.Header;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj) == true)
            {
                return false;
            }

            if (ReferenceEquals(this, obj) == true)
            {
                return true;
            }

            // An instance of a derived type never equals a base instance, even with the same
            // fields.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((ValueDescription)obj);
        }

        /// <summary>
        /// Hashes the same two fields as Equals. Both are settable, so changing either one after
        /// the instance is stored in a hash-based collection changes its hash.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Value, Header);
        }

        public static bool operator ==(ValueDescription left, ValueDescription right)
        {
            // The static object.Equals handles a null on either side before calling the overridden
            // Equals.
            return Equals(left, right);
        }

        public static bool operator !=(ValueDescription left, ValueDescription right)
        {
            return !Equals(left, right);
        }
    }
}
