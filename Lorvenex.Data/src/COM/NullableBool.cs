/*
 * Presents a bool? that is read and written through delegates as a separate Value, HasValue and
 * ResetValue. Every read calls the getter again, so it reflects the source's current state.
 */
using System;
using Lorvenex.Internal;

namespace Lorvenex.Data.COM
{
    public class NullableBool : INullableBool
    {
        private Func<bool?> getValue;
        private Action<bool?> setValue;

        public NullableBool(Func<bool?> getValue, Action<bool?> setValue)
        {
            Guard.ThrowArgumentNullException(getValue);
            Guard.ThrowArgumentNullException(setValue);

            this.getValue = getValue;
            this.setValue = setValue;
        }

        public bool Value
        {
            // Reading Value while the getter returns null throws InvalidOperationException from
            // Nullable<T>.Value, so callers should check HasValue first.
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
