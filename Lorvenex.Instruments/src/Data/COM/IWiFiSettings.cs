/*
 * COM view of Wi-Fi configuration, implemented by WiFiSettings. SSID, channel, security, country
 * and password can be written through it, while IsEnabled and the list of past networks are
 * read-only here.
 */
using System;
using System.Runtime.InteropServices;

using Lorvenex.Data;

namespace Lorvenex.Data.COM
{
    [ComVisible(true)]
    [Guid("BD042646-EF6E-499E-83E4-DD603878CD83")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWiFiSettings
    {
        [DispId(1)]
        bool IsEnabled { get; }

        [DispId(2)]
        String SSID { get; set; }

        [DispId(3)]
        Int32 Channel { get; set; }

        [DispId(4)]
        WiFiSecurity Security { get; set; }

        [DispId(5)]
        Country Country { get; set; }

        [DispId(6)]
        String Password { get; set; }

        [DispId(7)]
        System.Collections.Generic.IEnumerable<WiFiHistory> WiFiHistories { get; }
    }
}
