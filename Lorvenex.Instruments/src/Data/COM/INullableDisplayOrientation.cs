/*
 * COM view of an optional DisplayOrientation: HasValue tells whether one is set, and ResetValue
 * clears it; NullableDisplayOrientation implements it.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data.COM
{
    [ComVisible(true)]
    [Guid("565fb8a7-858b-4f1b-9d84-533f86c6b31d")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INullableDisplayOrientation
    {
        [DispId(1)]
        DisplayOrientation Value { get; set; }

        [DispId(2)]
        bool HasValue { get; }

        [DispId(3)]
        void ResetValue();
    }
}
