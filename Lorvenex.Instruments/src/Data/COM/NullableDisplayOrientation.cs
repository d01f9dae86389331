/*
 * Bridges an optional DisplayOrientation held elsewhere to COM through a getter and a setter
 * supplied by the owner. Nothing is cached: HasValue and Value call the getter on every read, so
 * they show whatever the getter returns at that moment. Both kinds of write go straight to the
 * setter.
 */
using System;

namespace Lorvenex.Data.COM
{
    public class NullableDisplayOrientation : INullableDisplayOrientation
    {
        private Func<DisplayOrientation?> getValue;
        private Action<DisplayOrientation?> setValue;

        public NullableDisplayOrientation(Func<DisplayOrientation?> getValue, Action<DisplayOrientation?> setValue)
        {
            Lorvenex.Internal.Guard.ThrowArgumentNullException(getValue);
            Lorvenex.Internal.Guard.ThrowArgumentNullException(setValue);
            this.getValue = getValue;
            this.setValue = setValue;
        }

        #region INullableDisplayOrientation implementation

        public DisplayOrientation Value
        {
            get
            {
                // Nullable<T>.Value throws InvalidOperationException when the getter returns null,
                // so COM callers must test HasValue first.
                return getValue().Value;
            }
            set
            {
                setValue(value);
            }
        }

        public bool HasValue
        {
            get
            {
                return getValue().HasValue;
            }
        }

        public void ResetValue()
        {
            // Clearing means passing null to the setter; the Value setter always passes a real
            // orientation, so this is the only path to an absent value.
            setValue(null);
        }
        #endregion
    }
}
