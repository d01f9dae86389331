/*
 * Main COM interface of one instrument, created by IInstrumentFactory from an InstrumentManager
 * and an InstrumentEntry. It exposes its manager and its entry and reports whether it is
 * connected. It also offers queries for firmware, identity, the installed application, hardware,
 * system state and version details.
 */
using System;
using System.Runtime.InteropServices;

using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Data.COM;

namespace Lorvenex.Instruments.COM
{
    [ComVisible(true)]
    [Guid("A70D4B0C-90A3-45F6-9EC5-6C3CACC4E66D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IInstrument
    {
        [DispId(1)]
        InstrumentManager InstrumentManager { get; }

        [DispId(2)]
        Lorvenex.Data.Communication.InstrumentEntry InstrumentEntry { get; }

        [DispId(3)]
        Boolean IsConnected { get; }

        /// <summary>
        /// Returns a single System.Version; GetVersionInfo returns VersionInfo, which carries build
        /// metadata as well.
        /// </summary>
        [DispId(4)]
        Version GetFirmwareVersion();

        [DispId(5)]
        Lorvenex.Data.COM.IInstrumentProperties GetInstrumentInfo();

        /// <summary>
        /// The format argument selects General or Extended output.
        /// </summary>
        [DispId(6)]
        AppInfo GetInstalledAppInfo(AppInfoFormat format);
         
        [DispId(7)]
        HardwareIdentifier GetHardwareIdent();

        [DispId(8)]
        SystemStateInfo GetSystemState();

        [DispId(9)]
        VersionInfo GetVersionInfo();
    }
}
