/*
 * COM-visible description of one Wi-Fi network, with AutoDual dispatch ids. The internal setters
 * mean only this assembly fills it. It stores the values as given and checks no units or ranges.
 */
namespace Lorvenex.Data
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("FA615619-55AD-4D47-A3A9-CB83E53CA29D")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class WiFiNetworkInfo
    {
        [DispId(1)]
        public String Name { get; internal set; }

        [DispId(2)]
        public WiFiSecurity Security { get; internal set; }

        [DispId(3)]
        public Int32 Channel { get; internal set; }

        [DispId(4)]
        public Int32 BeaconInterval { get; internal set; }

        [DispId(5)]
        public Int32 SignalStrength { get; internal set; }
    }
}
