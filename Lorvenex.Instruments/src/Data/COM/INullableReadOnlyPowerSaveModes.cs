/*
 * Read-only COM view of an optional PowerSaveModes value. Check HasValue before reading Value,
 * because NullableReadOnlyPowerSaveModes throws when no value is set.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
    [ComVisible(true)]
    [Guid("4C705694-DE99-4F43-91DD-7FCD91CF512A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INullableReadOnlyPowerSaveModes
    {
        [DispId(1)]
        PowerSaveModes Value { get; }

        [DispId(2)]
        bool HasValue { get; }
    }
}
