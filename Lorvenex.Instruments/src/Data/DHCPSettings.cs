/*
 * Holds a network configuration as plain strings plus an enable flag, with no parsing or
 * validation. All members are COM-visible with fixed dispatch ids.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvenex.Data
{
    [ComVisible(true)]
    [Guid("507B84C0-AA8E-47F1-9EDD-89CB87CBDF28")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DHCPSettings
    {
        [DispId(1)]
        public bool IsEnabled { get; set; }
        /// <summary>
        /// Unlike the other members, the host name can be set only from inside this assembly.
        /// </summary>
        [DispId(2)]
        public string HostName { get; internal set; }
        [DispId(3)]
        public string IPAddress { get; set; }
        [DispId(4)]
        public string NetworkMask { get; set; }
        [DispId(5)]
        public string GatewayAddress { get; set; }
        [DispId(6)]
        public string DNSAddress { get; set; }
    }
}
