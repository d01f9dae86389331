/*
 * Presents a float? read and written through delegates as Value, HasValue and ResetValue. Reading
 * Value while the getter returns null throws InvalidOperationException, so HasValue must be
 * checked first.
 */
using System;
using Lorvenex.Internal;

namespace Lorvenex.Data.COM
{
    public class NullableFloat : INullableFloat
    {
        private Func<float?> getValue;
        private Action<float?> setValue;

        public NullableFloat(Func<float?> getValue, Action<float?> setValue)
        {
            Guard.ThrowArgumentNullException(getValue);
            Guard.ThrowArgumentNullException(setValue);

            this.getValue = getValue;
            this.setValue = setValue;
        }

        public float Value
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
