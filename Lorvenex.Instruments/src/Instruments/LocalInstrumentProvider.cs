/*
 * Provides instruments reached through the local communication driver wrapper, exposed to COM
 * under a fixed class id. Run copies the init settings into this provider's properties, creates
 * the wrapper and routes its added, removed and event notifications to the base provider. It then
 * initializes the wrapper; OnStop unhooks and disposes it again. While the wrapper is absent or
 * the base reports not running, every send, receive, connect and event-registration override
 * throws through ThrowNoRunning. Traffic to one instrument is serialized on a lock object picked
 * by serial number, so different instruments can be served at once.
 */
namespace Lorvenex.Instruments
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Runtime.InteropServices;

    using Lorvenex.Data;
    using Lorvenex.Data.Communication;
    using Lorvenex.Instruments.Core.Wrapper;
    using Lorvenex.Instruments.COM;
    using Lorvenex.Internal;
    using Lorvenex.Security;

    using Microsoft.Extensions.Logging;

    /// <summary>
    /// COM clients create this class by its fixed Guid or ProgId; ClassInterfaceType.None means
    /// they reach it only through the interfaces it implements.
    /// </summary>
    [ComVisible(true)]
    [Guid("E8369A6A-D43E-42B1-A652-1EE902789B9A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Lorvenex.Instruments.InstrumentProviderLocal")]
    public class LocalInstrumentProvider : InstrumentProvider, ILocalInstrumentProvider
    {
        /// <summary>
        /// Static, so it is shared by all provider instances: null entries and every entry without
        /// a serial number serialize on this one object.
        /// </summary>
        private static object lockNoSerialNumber = new object();

        /// <summary>
        /// Provider id handed to the base constructor, identical for every instance.
        /// </summary>
        private static Guid id = new Guid("D6D3CACE-9F55-44DF-8DE1-08BF421B7865");

        /// <summary>
        /// Created by Run and set back to null by OnStop; ThrowNoRunning treats null as not
        /// running.
        /// </summary>
        private LORVENEXCommunicationWrapper wrapper;

        /// <summary>
        /// The same list object is kept for the provider's lifetime and is only ever cleared and
        /// refilled.
        /// </summary>
        private List<IPAddress> ipAddresses;

        /// <summary>
        /// Replaced on each Run by a copy of the settings' cloud device list; empty before the
        /// first Run.
        /// </summary>
        private List<string> cloudInstruments = new List<string>();

        private bool supportsTCPIPConnections;

        private bool supportsUSBConnections;

        private bool supportsUSBAutoConnect;

        /// <summary>
        /// One lock object per serial number, created on first use by GetEntryLock and never
        /// removed, so an instrument that reappears with the same serial number gets the same lock.
        /// </summary>
        private Dictionary<string, object> lockSerialNumbers = new Dictionary<string, object>();
        public LocalInstrumentProvider()
            : base(id)
        { 
            this.ipAddresses = new List<IPAddress>();
        }
        /// <summary>
        /// Holds the last Run's EnableTCPIP value and is reset to false by OnStop.
        /// </summary>
        public bool IsTCPIPEnabled
        {
            get
            {
                return this.supportsTCPIPConnections;
            }
            private set
            {
                SetProperty(value, ref this.supportsTCPIPConnections, () => IsTCPIPEnabled);
            }
        }
        /// <summary>
        /// Like IsTCPIPEnabled, but Run forces it to true when the driver's init version is below
        /// 2.
        /// </summary>
        public bool ISUSBEnabled
        {
            get
            {
                return this.supportsUSBConnections;
            }
            private set
            {
                SetProperty(value, ref this.supportsUSBConnections, () => ISUSBEnabled);
            }
        }
        /// <summary>
        /// Read again on every connect, disconnect and connection check, so the value at the time
        /// of that call is what the wrapper gets.
        /// </summary>
        public bool IsUSBAutoConnect
        {
            get
            {
                return this.supportsUSBAutoConnect;
            }
            private set
            {
                SetProperty(value, ref this.supportsUSBAutoConnect, () => IsUSBAutoConnect);
            }
        }

        /// <summary>
        /// Returns the list itself, not a copy, so the caller sees later changes made by
        /// SetIPAddressRanges or Run.
        /// </summary>
        public IEnumerable<IPAddress> GetIPAddressRanges()
        { 
            return this.ipAddresses;
        }

        /// <summary>
        /// The cloud settings of the last Run, as the diagnostics pages show them.
        /// </summary>
        public bool IsCloudConnectionEnabled { get; private set; }

        /// <summary>
        /// Copied from the settings by Run and left unchanged by OnStop.
        /// </summary>
        public string CertificateName { get; private set; }

        /// <summary>
        /// A later Run swaps in a new list, so a sequence returned earlier keeps the old devices.
        /// </summary>
        public IEnumerable<string> GetCloudInstruments()
        {
            return this.cloudInstruments;
        }

        /// <summary>
        /// Cloud discovery and authorization are functions of a later communication driver; the
        /// driver API wrapped here has none.
        /// </summary>
        public string DiscoverCloudDeviceId(string discoveryCode)
        {
            throw new NotSupportedException("The communication driver offers no cloud discovery.");
        }

        /// <summary>
        /// Throws for any arguments, running or not, just like DiscoverCloudDeviceId.
        /// </summary>
        public void RequestCloudDeviceAuthorization(string discoveryCode, string accessCode)
        {
            throw new NotSupportedException("The communication driver offers no cloud authorization.");
        }

        /// <summary>
        /// Replaces rather than merges, so null leaves no ranges. While running, the new list goes
        /// straight to the wrapper. Before Run it is only stored, and Run then overwrites it with
        /// the settings' ranges.
        /// </summary>
        public void SetIPAddressRanges(IEnumerable<IPAddress> addresses)
        { 
            this.ipAddresses.Clear();
            if (addresses != null)
            {
                this.ipAddresses.AddRange(addresses);
            }
            wrapper?.SetIPAddressRanges(this.ipAddresses);
        }

        public void SetIPAddressRanges(string address)
        { 
            SetIPAddressRanges(GetHosts(address)); 
        }
        /// <summary>
        /// Null user or password become empty strings before logging and Init. Any exception is
        /// logged with the user name and rethrown with the throw statement, keeping its stack.
        /// </summary>
        [ExecutionAccess]
        public void Run(string user, string password, InitSettings settings)
        {
            Guard.ThrowArgumentNullException(settings);
            try
            {
                user = user ?? string.Empty;
                password = password ?? string.Empty;
                this.Logger.LogInformation("starting run for user '{0}'", user);
                OnRun();
                this.wrapper = new LORVENEXCommunicationWrapper();
                // Handlers are attached before Init, so anything the wrapper raises from Init
                // onward reaches the base provider.
                this.wrapper.InstrumentAdded += OnInstrumentAdded;
                this.wrapper.InstrumentRemoved += OnInstrumentRemoved;
                this.wrapper.InstrumentEvent += OnInstrumentEvent;
                // Read before the settings are applied but used after them, so the forced values
                // win: with an init version of 1 and EnableUSB false, ISUSBEnabled still ends up
                // true.
                bool setWorkaround = LORVENEXCommunicationAPIWrapper.GetInitVersion() < 2;
                IsTCPIPEnabled = settings.EnableTCPIP;
                ISUSBEnabled = settings.EnableUSB;
                IsUSBAutoConnect = settings.USBAutoConnect;
                IsCloudConnectionEnabled = settings.EnableCloudConnections;
                CertificateName = settings.CertificateName;
                // ToList takes a snapshot, so later changes to settings.CloudDeviceList do not
                // affect GetCloudInstruments.
                this.cloudInstruments = settings.CloudDeviceList.ToList();
                if (setWorkaround)
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    ISUSBEnabled = true;
                    IsUSBAutoConnect = true;
#pragma warning restore CS0618 // Type or member is obsolete
                }
                // Discards any ranges set through SetIPAddressRanges before this Run.
                this.ipAddresses.Clear();
                this.ipAddresses.AddRange(settings.IPAddressRanges);
                // Init receives the settings object as given; the version workaround above changed
                // only this provider's properties.
                this.wrapper.Init(user, password, settings);
#pragma warning restore CS0618 // Type or member is obsolete
                this.Logger.LogInformation("starting run for user '{0}' successfully", user);
            }
            catch (Exception ex)
            {
                this.Logger.LogError(ex, "running for user '{0}' failed", user);
                throw;
            }
        }

        /// <summary>
        /// USB only with auto-connect; TCP/IP is off and the new settings carry no address ranges.
        /// </summary>
        public void Run(string user, string password)
        {
            InitSettings setting = new InitSettings();
            setting.EnableTCPIP = false;
            setting.EnableUSB = true;
            setting.USBAutoConnect = true;
#pragma warning disable CS0618 // Type or member is obsolete
            Run(user, password, setting);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// A blank string resolves to null, which still starts with TCP/IP enabled but with no
        /// ranges.
        /// </summary>
        public void Run(string user, string password, string address)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            this.Run(user, password, GetHosts(address));
#pragma warning restore CS0618 // Type or member is obsolete
        }
        
        /// <summary>
        /// Starts with TCP/IP, USB and USB auto-connect all on; null addresses just leave the range
        /// list empty.
        /// </summary>
        public void Run(string user, string password, IEnumerable<IPAddress> addresses)
        {
            try
            {
                InitSettings setting = new InitSettings();
                if (addresses != null)
                {
                    setting.IPAddressRanges.AddRange(addresses);
                }
                setting.EnableTCPIP = true;
                setting.EnableUSB = true;
                setting.USBAutoConnect = true;
#pragma warning disable CS0618 // Type or member is obsolete
                Run(user, password, setting);
#pragma warning restore CS0618 // Type or member is obsolete
                string ranges = LORVENEXCommunicationWrapper.ToString(addresses);
                this.Logger.LogInformation("running for '{0}' on '{1}'", user, ranges);
            }
            catch (Exception ex)
            {
                // A failure of the inner Run is logged there and again here, this time with the
                // ranges, before being rethrown.
                string ranges = LORVENEXCommunicationWrapper.ToString(addresses);
                this.Logger.LogError(ex, "running for '{0}' on '{1}' failed", user, ranges);
                throw;
            }
        }
        
        /// <summary>
        /// The running check comes before the argument checks, so a stopped provider throws
        /// InvalidOperationException even for a null entry. The wrapper is addressed by Identifier,
        /// but the lock is chosen by SerialNumber.
        /// </summary>
        protected override string OnSendReceive(InstrumentEntry entry, string data)
        {
            this.ThrowNoRunning();
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo.Identifier);
            lock (GetEntryLock(entry))
            {
                return this.wrapper.SendReceive(entry.InstrumentInfo.Identifier, data);
            }
        }

        /// <summary>
        /// Same checks and lock as OnSendReceive, but sends only; a following OnReceive takes the
        /// lock separately, so another call for the same instrument can run between the two.
        /// </summary>
        protected override void OnSend(InstrumentEntry entry, string data)
        {
            this.ThrowNoRunning();
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo.Identifier);
            lock (GetEntryLock(entry))
            {
                this.wrapper.Send(entry.InstrumentInfo.Identifier, data);
            }
        }

        /// <summary>
        /// Reads the next text from the instrument under the same checks and lock as OnSend.
        /// </summary>
        protected override string OnReceive(InstrumentEntry entry)
        {
            this.ThrowNoRunning();
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo.Identifier);
            lock (GetEntryLock(entry))
            {
                return this.wrapper.Receive(entry.InstrumentInfo.Identifier);
            }
        }

        /// <summary>
        /// The binary exchange shares the text calls' lock, so binary and text traffic to one
        /// instrument never overlap; commandId, input and destinationId go to the wrapper
        /// unchanged.
        /// </summary>
        protected override byte[] OnSendReceive(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId)
        {
            this.ThrowNoRunning();
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo.Identifier);
            lock (GetEntryLock(entry))
            {
                return this.wrapper.SendReceive(entry.InstrumentInfo.Identifier, commandId, input, destinationId);
            }
        }

        /// <summary>
        /// Throws when not running, so a second stop fails. Handlers are detached before Dispose,
        /// so nothing raised during disposal reaches the base. Address ranges, cloud list and
        /// certificate name stay as the last Run left them.
        /// </summary>
        protected override void OnStop()
        {
            this.ThrowNoRunning();
            this.wrapper.InstrumentAdded -= OnInstrumentAdded;
            this.wrapper.InstrumentRemoved -= OnInstrumentRemoved;
            this.wrapper.InstrumentEvent -= OnInstrumentEvent;
            this.wrapper.Dispose();
            this.wrapper = null;
            IsTCPIPEnabled = false;
            ISUSBEnabled = false;
            IsUSBAutoConnect = false;
        }

        /// <summary>
        /// Connect, disconnect and connection checks take no entry lock.
        /// </summary>
        protected override void OnConnect(InstrumentEntry entry)
        {
            this.ThrowNoRunning();
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo.Identifier);
            this.wrapper.InitConnection(entry.InstrumentInfo, IsUSBAutoConnect);
            this.Logger.LogInformation("instrument connected '{0}'", entry);
        }

        protected override void OnDisconnect(InstrumentEntry entry)
        {
            this.ThrowNoRunning();
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo.Identifier);
            this.wrapper.DeInitConnection(entry.InstrumentInfo, IsUSBAutoConnect);
            this.Logger.LogInformation("instrument disconnected '{0}'", entry);
        }

        protected override bool OnIsConnected(InstrumentEntry entry)
        {
            this.ThrowNoRunning();
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo);
            Guard.ThrowArgumentNullException(entry.InstrumentInfo.Identifier);
            return this.wrapper.IsConnected(entry.InstrumentInfo, this.IsUSBAutoConnect);
        }

        /// <summary>
        /// The entry is ignored: registration goes to the wrapper by event id alone and applies to
        /// the whole provider.
        /// </summary>
        protected override void OnRegisterEventMessage(InstrumentEntry entry, uint eventId)
        {
            this.ThrowNoRunning();
            this.wrapper.RegisterEventMessage(eventId);
        }

        protected override void OnUnregisterEventMessage(InstrumentEntry entry, uint eventId)
        {
            this.ThrowNoRunning();
            this.wrapper.UnregisterEventMessage(eventId);
        }
        private void OnInstrumentRemoved(object sender, InstrumentInfoEventArgs e)
        {
            OnInstrumentRemoved(e.InstrumentInfo);
        }

        /// <summary>
        /// The wrapper fills in the connection details before the base provider sees the new
        /// instrument.
        /// </summary>
        private void OnInstrumentAdded(object sender, InstrumentInfoEventArgs e)
        {
            this.wrapper.FillConnectionInfo(e.InstrumentInfo);
            OnInstrumentAdded(e.InstrumentInfo);
        }

        private void OnInstrumentEvent(object sender, Core.Wrapper.InstrumentEventParameterEventArgs e)
        {
            OnInstrumentEvent(e.InstrumentInfo, e.Parameter);
        }

        /// <summary>
        /// Both tests are needed: the wrapper is assigned early in Run, while IsRunning comes from
        /// the base.
        /// </summary>
        private void ThrowNoRunning()
        {
            if (this.wrapper == null || !this.IsRunning)
            {
                throw new InvalidOperationException("InstrumentProviderLocal is not running.");
            }
        }

        /// <summary>
        /// Filters and converts the specified IP-addresses to a valid list of hosts.
        /// </summary>
        /// <param name="addresses">The IP-addresses within a string, separated by <c>";"</c>. Can contain host-names or IP-addresses.</param>
        /// <returns>The list of valid hosts.</returns>
        /// <example>
        /// <code>
        /// InstrumentManagerComClient mc = new ComponentModel.InstrumentManagerComClient();
        /// mc.ICRemote = GetHosts("localhost; 127.0.0.1 ;192.168.178.20");
        /// </code>
        /// </example>
        public static IEnumerable<IPAddress> GetHosts(string addresses)
        {
            // Blank input gives null, not an empty sequence.
            if (string.IsNullOrWhiteSpace(addresses)) return null;
            // For "a; ;b" the split gives "a", " " and "b". The blank middle part passes the empty
            // check, trims to an empty string and gets null from GetHost, so it is dropped. Names
            // DNS cannot resolve throw from Dns.GetHostEntry instead.
            return addresses
                .Trim().Split(';')
                .Where(ip => !string.IsNullOrEmpty(ip))
                .Select(ip => ip.Trim())
                .Select(GetHost)
                .Where(ip => ip != null).ToList();
        }

        /// <summary>
        /// Literal addresses of either family parse directly. Other strings are resolved by DNS and
        /// only the first IPv4 address is kept, so a name with only IPv6 addresses yields null.
        /// </summary>
        public static IPAddress GetHost(string address)
        {
            IPAddress result = null;
            if (!string.IsNullOrEmpty(address))
            {
                // maybe the address is an IP-Address.
                if (!IPAddress.TryParse(address, out result))
                {
                    // Not, so assume the host address then.
                    result = Dns.GetHostEntry(address).AddressList.FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                }
            }
            return result;
        }

        /// <summary>
        /// Splits a comma-separated list of cloud device ids or discovery codes; blanks are dropped.
        /// </summary>
        public static IEnumerable<string> GetCloudDeviceList(string devices)
        {
            // Unlike GetHosts, blank input yields an empty sequence rather than null; " a, b,,c "
            // gives a, b and c.
            if (string.IsNullOrWhiteSpace(devices)) return Enumerable.Empty<string>();
            return devices.Split(',').Select(d => d.Trim()).Where(d => d.Length != 0).ToList();
        }

        /// <summary>
        /// Null entries, missing info or an empty serial number fall back to the shared static
        /// lock; otherwise the per-serial-number object is looked up, or added on first use.
        /// </summary>
        private object GetEntryLock(InstrumentEntry entry)
        {
            if(entry == null ||  entry.InstrumentInfo == null || string.IsNullOrEmpty(entry.InstrumentInfo.SerialNumber))
            {
                return lockNoSerialNumber;
            }
            object result;
            if (!this.lockSerialNumbers.TryGetValue(entry.InstrumentInfo.SerialNumber, out result))
            {
                this.lockSerialNumbers[entry.InstrumentInfo.SerialNumber] = result = new object();
            }
            return result;
        }
    }
}
