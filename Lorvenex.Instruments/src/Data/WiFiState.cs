/*
 * Snapshot of Wi-Fi status whose fields are filled inside this assembly and read through
 * IWiFiState. Most interface members forward the property directly. The nullable power-save mode
 * is the exception: it is wrapped so COM can see whether a value is present.
 */
using Lorvenex.Data.COM;

namespace Lorvenex.Data
{
    public class WiFiState : IWiFiState
    {
        public bool IsEnabled { get; internal set; }

        public bool IsConnected { get; internal set; }

        public PowerSaveModes? PowerSaveMode { get; internal set; }

        public string MACAddress { get; internal set; }

        public string IPAddress { get; internal set; }

        public string HostName { get; internal set; }

        public string NetworkMask { get; internal set; }

        public string GatewayAddress { get; internal set; }

        #region IWiFiState implementation
        bool IWiFiState.IsEnabled { get { return this.IsEnabled; } }
        bool IWiFiState.IsConnected { get { return this.IsConnected; } }
        /// <summary>
        /// Each read builds a new wrapper whose lambda reads PowerSaveMode live, so a wrapper taken
        /// earlier still shows later changes. If PowerSaveMode is null, HasValue is false and Value
        /// throws.
        /// </summary>
        INullableReadOnlyPowerSaveModes IWiFiState.PowerSaveMode { get { return new NullableReadOnlyPowerSaveModes(() => { return this.PowerSaveMode; }); } }
        string IWiFiState.MACAddress { get { return this.MACAddress; } }
        string IWiFiState.IPAddress { get { return this.IPAddress; } }
        string IWiFiState.HostName { get { return this.HostName; } }
        string IWiFiState.NetworkMask { get { return this.NetworkMask; } }
        string IWiFiState.GatewayAddress { get { return this.GatewayAddress; } }
        #endregion
    }
}
