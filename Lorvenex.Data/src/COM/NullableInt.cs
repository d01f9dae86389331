/*
 * Presents an int? read and written through delegates as Value, HasValue and ResetValue. Reading
 * Value while the getter returns null throws InvalidOperationException, so HasValue must be
 * checked first.
 */
using System;
using Lorvenex.Internal;

namespace Lorvenex.Data.COM
{
    public class NullableInt : INullableInt
    {
        private Func<int?> getValue;
        private Action<int?> setValue;

        public NullableInt(Func<int?> getValue, Action<int?> setValue)
        {
            Guard.ThrowArgumentNullException(getValue);
            Guard.ThrowArgumentNullException(setValue);

            this.getValue = getValue;
            this.setValue = setValue;
        }

        public int Value
        {
            get { return getValue().Value; }
            set { setValue(value); }
        }

        public bool HasValue
        {
            get { return getValue().HasValue; }
        }

        public void ResetValue()
        {
            setValue(null);
        }
    }
}
