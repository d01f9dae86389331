/*
 * Read-only counterpart of NullableDisplayOrientation for PowerSaveModes. Each read calls the
 * supplied getter, which lets WiFiState hand out a wrapper that follows its PowerSaveMode
 * property. Value throws InvalidOperationException when the getter returns null.
 */
using System;

namespace Lorvenex.Data.COM
{
    public class NullableReadOnlyPowerSaveModes : INullableReadOnlyPowerSaveModes
    {
        private Func<PowerSaveModes?> getValue;

        public NullableReadOnlyPowerSaveModes(Func<PowerSaveModes?> getValue)
        {
            Lorvenex.Internal.Guard.ThrowArgumentNullException(getValue);
            this.getValue = getValue;
        }

        #region INullableReadOnlyPowerSaveModes implementation

        public PowerSaveModes Value
        {
            get
            {
                return getValue().Value;
            }
        }

        public bool HasValue
        {
            get
            {
                return getValue().HasValue;
            }
        }
        #endregion
    }
}
