/*
 * Wi-Fi configuration usable both from .NET and through IWiFiSettings. The explicit interface
 * members forward to the public properties, so both views read and write the same state. IsEnabled
 * and WiFiHistories have internal setters and read-only interface members, so only this assembly
 * changes them.
 */
using System.Collections.Generic;

using Lorvenex.Data.COM;

namespace Lorvenex.Data
{
    public class WiFiSettings : IWiFiSettings
    {
        /// <summary>
        /// A new instance starts enabled. Every other property keeps its default, so SSID, Password
        /// and WiFiHistories stay null and Channel stays 0 until assigned.
        /// </summary>
        public WiFiSettings()
        {
            IsEnabled = true;
        }

        public bool IsEnabled { get; internal set; }

        public string SSID { get; set; }

        public int Channel { get; set; }

        public WiFiSecurity Security { get; set; }

        public Country Country { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Stays null until this assembly assigns a sequence, and COM readers receive that null as
        /// is.
        /// </summary>
        public IEnumerable<WiFiHistory> WiFiHistories { get; internal set; }

        #region IWiFiSettings implementation

        /// <summary>
        /// The explicit implementation keeps IsEnabled read-only for COM callers, although the
        /// class has a setter for this assembly.
        /// </summary>
        bool IWiFiSettings.IsEnabled { get { return this.IsEnabled; } }
        string IWiFiSettings.SSID { get { return this.SSID; } set { this.SSID = value; } }
        int IWiFiSettings.Channel { get { return this.Channel; } set { this.Channel = value; } }
        WiFiSecurity IWiFiSettings.Security { get { return this.Security; } set { this.Security = value; } }
        Country IWiFiSettings.Country { get { return this.Country; } set { this.Country = value; } }
        string IWiFiSettings.Password { get { return this.Password; } set { this.Password = value; } }
        IEnumerable<WiFiHistory> IWiFiSettings.WiFiHistories { get { return this.WiFiHistories; } }
        #endregion
    }
}
