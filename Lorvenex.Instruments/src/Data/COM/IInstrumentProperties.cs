/*
 * Read-only COM view of an instrument's identity, returned by IInstrument.GetInstrumentInfo. The
 * dual interface lets callers bind early through the vtable or late through IDispatch by the fixed
 * DispIds. Values that may be absent come through INullable wrapper interfaces instead of Nullable
 * structs: the catalog number, the instrument number and the certification date.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Instruments.Hardware;


namespace Lorvenex.Data.COM
{
    [ComVisible(true)]
    [Guid("A738F923-F55D-4039-B3E9-443AC9FBC246")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInstrumentProperties
    {
        /// <summary>
        /// Late-bound clients that cache these ids would reach the wrong member if the numbers were
        /// changed.
        /// </summary>
        [DispId(1)]
        String UnitIdentCode { get; }
        [DispId(2)]
        String SerialNumber { get; }
        [DispId(3)]
        INullableInt CatalogNumber { get; }
        [DispId(4)]
        Version BootloaderVersion { get; }
        [DispId(5)]
        Version FirmwareVersion { get; }
        [DispId(6)]
        String MechOpticVersion { get; }
        [DispId(7)]
        INullableInt InstrumentNumber { get; }
        [DispId(8)]
        FamilyType FamilyType { get; }
        [DispId(9)]
        SubfamilyType SubFamilyType { get; }
        [DispId(10)]
        String BoardSerialNumber { get; }
        [DispId(11)]
        INullableDateTime CertificationDate { get; }
    }
}
