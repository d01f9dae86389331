/*
 * Finds instruments attached through network interfaces and keeps them in a shared list. Start
 * launches a background loop that, every five seconds, scans interfaces whose description starts
 * with a fixed prefix and takes each one's first DHCP server address as the instrument address.
 * For each address it reuses a known entry or probes a new one over FTP, then diffs the result
 * against the stored list to raise DeviceFound and DeviceRemoved. The list is guarded by locking
 * on itself, and GetConnectedDevices takes that lock to return a copy. Stop cancels the loop's
 * token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Lorvenex.Instruments.Pelt.DeviceService.Events;
using Lorvenex.Instruments.Pelt.Native;
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Instruments.Pelt.DeviceService
{
    internal class DeviceService : IDeviceService
    {
        /// <summary>
        /// Every read or write of this list locks on it, and the monitor loop holds the lock for a
        /// whole pass, including any FTP probes.
        /// </summary>
        private readonly List<PeltInstrumentInfo> deviceList = new List<PeltInstrumentInfo>();
        /// <summary>
        /// Belongs to the running monitor loop; each Start cancels the previous source and then
        /// replaces it.
        /// </summary>
        private CancellationTokenSource monitorTokenSource;
        /// <summary>
        /// Read once in the constructor, so changing the environment variable later does not affect
        /// this instance.
        /// </summary>
        private bool debugMode;
       
       
        /// <summary>
        /// Raised on the monitor loop's background thread while the list lock is held, once for
        /// each device that is new in a pass.
        /// </summary>
        public event EventHandler<DeviceEvent> DeviceFound;

       
        /// <summary>
        /// Raised the same way, once for each device missing from the latest pass, after it has
        /// been taken out of the list.
        /// </summary>
        public event EventHandler<DeviceEvent> DeviceRemoved;

       
        public DeviceService()
        {
            Logger = LoggerManager.CreateLogger(GetType());
            // PELT_DEBUG_GAUGE=1 adds the gauge at 127.0.0.1, such as the gauge stand-in.
            debugMode = Environment.GetEnvironmentVariable("PELT_DEBUG_GAUGE") == "1";
        }

        protected ILogger Logger { get; }

       
        public T GetInstrument<T>(IDeviceInfo deviceInfo) where T : NativePeltInstrument
        {
            // Casts the info to PeltInstrumentInfo and its instrument to T; an info of another
            // type, or an instrument that is not a T, throws InvalidCastException.
            return (T)((PeltInstrumentInfo)deviceInfo).Instrument;
        }

       
        public void Start()
        {
            Logger.LogInformation("Starting PELT device service.");
            // Cancelling the earlier source makes a loop that is already running stop at its next
            // cancellation check or delay, so it does not keep running next to the new one.
            monitorTokenSource?.Cancel();
            monitorTokenSource = new CancellationTokenSource();
            // Passing the token to Task.Run also stops the task from starting if cancellation is
            // requested before it is scheduled.
            Task.Run(() => MonitorNetworkInterfaces(monitorTokenSource.Token), monitorTokenSource.Token);
        }

        
        public IEnumerable<IDeviceInfo> GetConnectedDevices()
        {
            lock (deviceList)
            {
                // The copy is taken under the lock, so callers can enumerate it while the loop
                // keeps changing the list.
                return deviceList.ToList();
            }
        }

        
        public void Stop()
        {
            // Only requests cancellation; a pass already in progress finishes first, because the
            // loop checks the token only at the loop condition and during the delay.
            monitorTokenSource?.Cancel();
        }

        private async Task MonitorNetworkInterfaces(CancellationToken token)
        {
            // Each pass builds a new device list from the current interfaces and then brings the
            // stored list into line with it, so the stored list matches the scan at the end of
            // every pass.
            while (!token.IsCancellationRequested)
            {
                lock (deviceList)
                {
                    // Build list of valid interfaces
                    var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces().Where(IsPelt).ToList();

                    // Build a device list
                    var devices = new List<PeltInstrumentInfo>();

                    foreach (var networkInterface in networkInterfaces)
                    {
                        var ipAddress = GetIpAddress(networkInterface);
                        if (ipAddress != null)
                        {
                            // Check if we have this device already
                            var device = deviceList.FirstOrDefault(d => Equals(d.IpAddress, ipAddress));
                            if (device != null)
                            {
                                devices.Add(device);
                            }
                            else
                            {
                                // Probe for new devices
                                var instrument = GetInstrumentInfo(networkInterface);
                                // A probe that fails or reports an unknown model returns null, so
                                // that interface is left out of this pass and probed again on the
                                // next.
                                if (instrument != null)
                                {
                                    devices.Add(instrument);
                                }
                            }
                        }
                    }

                    // Fake a device for testing
                    if (debugMode)
                    {
                        // The test entry is built again on every pass, but it equals the one added
                        // the first time, so it is announced once and never reported as removed
                        // while the flag is set.
                        devices.Add(new PeltInstrumentInfo(IPAddress.Parse("127.0.0.1"), "TestPelt", "TestPelt", "999999",
                            "1.0.0", ((int)PeltInstrumentTypes.Pelt5Plus).ToString(), (short)PeltInstrumentFamilyTypes.Pelt.Id));
                    }

                    // Except uses PeltInstrumentInfo equality and hashing. For example, a stored
                    // {A, B} and a scanned {B, C} give newList {C} and oldList {A}, which raises
                    // one DeviceFound for C and one DeviceRemoved for A.
                    var newList = devices.Except(deviceList).ToList();
                    var oldList = deviceList.Except(devices).ToList();

                    foreach (var device in newList)
                    {
                        deviceList.Add(device);
                        DeviceFound?.Invoke(this, new DeviceEvent(device));
                    }

                    foreach (var device in oldList)
                    {
                        deviceList.Remove(device);
                        DeviceRemoved?.Invoke(this, new DeviceEvent(device));
                    }
                }

                // The delay uses the token, so Stop cuts the wait short, and it sits outside the
                // lock so GetConnectedDevices is not blocked between passes.
                await Task.Delay(TimeSpan.FromSeconds(5), token);
            }
        }

        private PeltInstrumentInfo GetInstrumentInfo(NetworkInterface networkInterface)
        {
            Logger.LogInformation("Getting instrument info for {0}.", networkInterface.Description);
            // GetConnection returns null instead of throwing when it cannot connect, and the using
            // block disposes the client on every way out.
            using (var ftpConnection = PeltFtpHelper.GetConnection(networkInterface, Logger))
            {
                if (ftpConnection == null)
                {
                    Logger.LogWarning("Failed to connect to Pelt instrument.");
                    return null;
                }

                var ipAddress = GetIpAddress(networkInterface);

                try
                {
                    // Any field missing from the instrument's file comes back as null, and all
                    // three fields must be present to build an info.
                    var (deviceName, firmwareVersion, serialNo) = PeltFtpHelper.GetPeltInstrumentInfo(ftpConnection);

                    if (deviceName != null && firmwareVersion != null && serialNo != null)
                    {
                        Logger.LogInformation("Got instrument info for {networkInterface}:{deviceName}:{serialNumber}.", networkInterface.Description, deviceName, serialNo);

                        string instrumentType;
                        // Turns the reported model name into an instrument type number, held as a
                        // string and passed as CatalogNo; any other name is logged and rejected.
                        switch (deviceName)
                        {
                            case "uPts3":
                                instrumentType = ((int)PeltInstrumentTypes.Pelt5).ToString();
                                break;

                            case "uPts3H":
                                instrumentType = ((int)PeltInstrumentTypes.Pelt52).ToString();
                                break;

                            case "uPts5":
                                instrumentType = ((int)PeltInstrumentTypes.Pelt53).ToString();
                                break;

                            case "uPts5+":
                                instrumentType = ((int)PeltInstrumentTypes.Pelt5Plus).ToString();
                                break;

                            default:
                                Logger.LogWarning("Unknown device name {0}.", deviceName);
                                return null;
                        }

                        // Both the device name and the display name are set from the reported
                        // model, and the address is the interface's DHCP server, the same address
                        // the monitor loop matches on.
                        return new PeltInstrumentInfo(ipAddress, deviceName, deviceName, serialNo, firmwareVersion, instrumentType, (short)PeltInstrumentFamilyTypes.Pelt.Id);
                    }

                    Logger.LogWarning("Failed to get device info from Pelt instrument.");
                }
                catch (FluentFTP.Exceptions.FtpException e)
                {
                    Logger.LogError(e, "FTP exception on connect.");
                }
                catch (Exception e)
                {
                    Logger.LogCritical(e, "Unexpected exception on connect.");
                }
                finally
                {
                    // Runs after every path through the try, including the returns inside it, and
                    // before the using block disposes the client.
                    ftpConnection.Disconnect();
                }

                return null;
            }
        }

        private static IPAddress GetIpAddress(NetworkInterface networkInterface)
        {
            // Returns null for an interface that has no DHCP server address, and the monitor loop
            // skips such interfaces.
            var dhcpServerAddresses = networkInterface.GetIPProperties().DhcpServerAddresses;
            if (dhcpServerAddresses.Count == 0)
            {
                return null;
            }

            return new IPAddress(dhcpServerAddresses[0].GetAddressBytes());
        }

        private bool IsPelt(NetworkInterface arg)
        {
            // A case-insensitive prefix match on the adapter description decides which interfaces
            // are scanned.
            return arg.Description.StartsWith("Imaginant", StringComparison.InvariantCultureIgnoreCase);
        }


        /// <summary>
        /// Describes one discovered instrument and holds the NativePeltInstrument created for it.
        /// </summary>
        public class PeltInstrumentInfo : IDeviceInfo
        {
            public PeltInstrumentInfo(IPAddress ipAddress, string deviceName,
                string name, string serialNo, string firmwareVersion, string catalogNo, short instType)
            {
                DeviceName = deviceName;
                Name = name;
                SerialNo = serialNo;
                FirmwareVersion = firmwareVersion;
                CatalogNo = catalogNo;
                InstType = instType;
                IpAddress = ipAddress;
                // Each info object gets a new instrument, but the monitor loop reuses stored
                // entries, so a device keeps the same instrument across passes.
                Instrument = new NativePeltInstrument(this);
            }

            public NativePeltInstrument Instrument { get; set; }

            public Guid DeviceFamily { get; set; }

            public string DeviceName { get; }

            public string Name { get; }

            public string SerialNo { get; }

            public string FirmwareVersion { get; }

            public string CatalogNo { get; }

            public short InstType { get; }

            public IPAddress IpAddress { get; }

            public static bool operator ==(PeltInstrumentInfo left, PeltInstrumentInfo right)
            {
                // The two-argument Equals is the static object.Equals, which handles null operands
                // before it calls the override.
                return Equals(left, right);
            }

            public static bool operator !=(PeltInstrumentInfo left, PeltInstrumentInfo right)
            {
                return !Equals(left, right);
            }

            public override bool Equals(object obj)
            {
                if (obj is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, obj))
                {
                    return true;
                }

                // The runtime types must match exactly, so a subclass instance never equals a base
                // instance.
                if (obj.GetType() != GetType())
                {
                    return false;
                }

                return Equals((PeltInstrumentInfo)obj);
            }

            public override int GetHashCode()
            {
                // Combines the same four fields that Equals compares, multiplying by 397 and
                // XORing each one in; unchecked lets the multiplication wrap around.
                unchecked
                {
                    var hashCode = SerialNo.GetHashCode();
                    hashCode = (hashCode * 397) ^ CatalogNo.GetHashCode();
                    hashCode = (hashCode * 397) ^ InstType.GetHashCode();
                    hashCode = (hashCode * 397) ^ IpAddress.GetHashCode();
                    return hashCode;
                }
            }

            protected bool Equals(PeltInstrumentInfo other)
            {
                // Only the identifying fields are compared; the names, firmware version and
                // instrument are ignored, so a firmware change alone does not make a device count
                // as new.
                return SerialNo == other.SerialNo && CatalogNo == other.CatalogNo && InstType == other.InstType && IpAddress.Equals(other.IpAddress);
            }
        }
    }
}
