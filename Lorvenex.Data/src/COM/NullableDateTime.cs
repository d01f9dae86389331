using System;
using Lorvenex.Internal;

namespace Lorvenex.Data.COM
{
    /// <summary>
    /// Presents a nullable date that is backed by either a DateTime? or a DateTimeOffset? delegate
    /// pair. Each constructor fills only its own pair, so the other pair stays null. The members
    /// check or null-conditionally invoke whichever pair is present.
    /// </summary>
    public class NullableDateTime : INullableDateTime
    {
        private Func<DateTime?> getValue;
        private Action<DateTime?> setValue;
        /// <summary>
        /// These fields are set only by the DateTimeOffset constructor, and when present they take
        /// priority on reads.
        /// </summary>
        private Func<DateTimeOffset?> getValueOffset;
        private Action<DateTimeOffset?> setValueOffset;

        public NullableDateTime(Func<DateTime?> getValue, Action<DateTime?> setValue)
        {
            Guard.ThrowArgumentNullException(getValue);
            Guard.ThrowArgumentNullException(setValue);

            this.getValue = getValue;
            this.setValue = setValue;
        }

        public NullableDateTime(Func<DateTimeOffset?> getValue, Action<DateTimeOffset?> setValue)
        {
            Guard.ThrowArgumentNullException(getValue);
            Guard.ThrowArgumentNullException(setValue);

            getValueOffset = getValue;
            setValueOffset = setValue;
        }

        public DateTime Value
        {
            get
            {
                if (getValueOffset != null)
                {
                    // DateTimeOffset.DateTime keeps the clock time and drops the offset. For
                    // example, a stored value at +02:00 comes back as its local clock time and is
                    // not converted to UTC.
                    return getValueOffset().Value.DateTime;
                }
                else
                {
                    // Throws InvalidOperationException when the getter returns null, just as the
                    // offset branch does.
                    return getValue().Value;
                }
            }
            set
            {
                // Only the pair set by the constructor is non-null, so only one of these calls
                // runs. Converting DateTime to DateTimeOffset uses the value's Kind: UTC gets a
                // zero offset, while local and unspecified get the local offset.
                setValueOffset?.Invoke(value);
                setValue?.Invoke(value);
            }
        }

        public bool HasValue
        {
            get
            {
                if (getValueOffset != null)
                {
                    return getValueOffset().HasValue;
                }
                else
                {
                    return getValue().HasValue;
                }
            }
        }

        public void ResetValue()
        {
            setValueOffset?.Invoke(null);
            setValue?.Invoke(null);
        }
    }
}
