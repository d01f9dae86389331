/*
 * Read-only COM view of the current Wi-Fi status, implemented by WiFiState. The power-save mode
 * may be absent, so it comes through INullableReadOnlyPowerSaveModes rather than a plain enum;
 * addresses and names are plain strings.
 */
using System;
using System.Runtime.InteropServices;
using Lorvenex.Data;

namespace Lorvenex.Data.COM
{
    [ComVisible(true)]
    [Guid("72A3CC62-3D38-4689-A468-170FEA3A274D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWiFiState
    {
        [DispId(1)]
        bool IsEnabled { get; }

        [DispId(2)]
        bool IsConnected { get; }

        [DispId(3)]
        INullableReadOnlyPowerSaveModes PowerSaveMode { get; }

        [DispId(4)]
        string MACAddress { get; }

        [DispId(5)]
        string IPAddress { get; }

        [DispId(6)]
        string HostName { get; }

        [DispId(7)]
        string NetworkMask { get; }

        [DispId(8)]
        string GatewayAddress { get; }
    }
}
