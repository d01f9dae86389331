/*
 * Wraps the native communication API calls. It initialises and shuts down the module, tracks which
 * instruments are listed and connected, exchanges text and binary data, and turns native events
 * into .NET events. After Init succeeds, a background thread loops on WaitForEventDataEx and hands
 * each event to OnEvent. OnEvent re-lists instruments for add and remove codes and forwards every
 * other code to InstrumentEvent subscribers. The Instruments list is changed only under the
 * taskblock lock, and all three public events are raised while that lock is held.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Lorvenex.Instruments.Core.Wrapper
{
    /// <summary>
    /// Bundles one event returned by the native wait: the event code, its parameter, an optional
    /// payload and the identifier of the instrument it came from. The shorter constructors leave
    /// the payload and the identifier null.
    /// </summary>
    public struct WaitForEventExResult
    {
        public uint ReceivedEvent;
        public uint Param;
        public byte[] ResultData;
        public string Identifier;

        public WaitForEventExResult(uint receivedEvent, uint param, byte[] resultData, string identifier)
        {
            ReceivedEvent = receivedEvent;
            Param = param;
            ResultData = resultData;
            Identifier = identifier;
        }

        public WaitForEventExResult(uint receivedEvent, uint param, byte[] resultData)
        {
            ReceivedEvent = receivedEvent;
            Param = param;
            ResultData = resultData;
            Identifier = null;
        }

        public WaitForEventExResult(uint receivedEvent, uint param)
        {
            ReceivedEvent = receivedEvent;
            Param = param;
            ResultData = null;
            Identifier = null;
        }
    }

    class LORVENEXCommunicationWrapper : NotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// While false, Init starts a dedicated wait thread and DeInit stops it; when true, both
        /// use the API's async start and stop calls instead.
        /// </summary>
        private static bool useAsyncWaitMethod = false;

        #region Erzeugung und Initialisierung

        /// <summary>
        /// Creates the empty tracking collections. taskblock is created here because
        /// RefreshInstruments, ClearInstruments and SendInstrumentEvent all lock on it, and a lock
        /// on null throws.
        /// </summary>
        public LORVENEXCommunicationWrapper()
        {
            connectedInstruments = new List<string>();
            registeredEventMessages = new Dictionary<uint, int>();
            Logger = LoggerManager.CreateLogger(GetType());

            // Das Lock-Objekt    
            taskblock = new object();

            Instruments = new List<InstrumentInfo>();
        }
        #region "Public Members"

        protected ILorvenexLogger Logger { get; set; }

        /// <summary>
        /// Instruments currently listed by the native module; only AddInstrument and
        /// RemoveInstrument change it, and only under taskblock.
        /// </summary>
        public List<InstrumentInfo> Instruments { get; private set; }

        private bool isInitialized;
        public bool IsInitialized
        {
            get { return isInitialized; }
            // OnEvent checks this flag and drops events that arrive before Init completes or after
            // DeInit.
            set { SetProperty(value, ref isInitialized, () => IsInitialized); }
        }

        private object taskblock;

        /// <summary>
        /// Like the other public wrappers here, it logs a failure and rethrows it, so the caller
        /// still sees the native exception.
        /// </summary>
        public void EnableTCPIPConnections()
        {
            try
            {
                LORVENEXCommunicationAPIWrapper.EnableTCPIPConnections();
                Logger.LogInformation("enabled TCPIP connections");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "enabling TCPIP connections failed");
                throw;
            }
        }

        /// <summary>
        /// The null guard is inside the try, so a null address is also logged as a failure before
        /// the exception propagates.
        /// </summary>
        public void SetIPAddressRange(System.Net.IPAddress address)
        {
            try
            {
                Guard.ThrowArgumentNullException(address);
                LORVENEXCommunicationAPIWrapper.SetIPAddressRange(address);
                Logger.LogInformation("set ip adress '{0}'", address);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "set ip adress '{0}' failed", address);
                throw;
            }
        }

        /// <summary>
        /// The log text comes from ToString, which maps null or an empty sequence to an empty
        /// string, so building the log text never fails on those inputs.
        /// </summary>
        public void SetIPAddressRanges(IEnumerable<System.Net.IPAddress> addresses)
        {
            try
            {
                LORVENEXCommunicationAPIWrapper.SetIPAddressRanges(addresses);
                var addressString = ToString(addresses);
                Logger.LogInformation("set ip address '{0}'", addressString);
            }
            catch (Exception ex)
            {
                var addressString = ToString(addresses);
                Logger.LogError(ex, "set ip address '{0}' failed", addressString);
                throw;
            }
        }

        /// <summary>
        /// Chooses between two native init paths based on the API's reported init version. It then
        /// marks the wrapper initialised, loads the instrument list and starts event listening. Any
        /// failure is logged with the user name and rethrown.
        /// </summary>
        public void Init(string user, string password,InitSettings settings)
        {
            try
            {
                Guard.ThrowArgumentNullException(settings);

                var instrLibName = LORVENEXCommunicationAPIWrapper.GetDllName();
                int instrInitVersion = LORVENEXCommunicationAPIWrapper.GetInitVersion();
                // Reported versions below 2 take the older path; for example, version 2 takes the
                // settings-struct path.
                bool useInitVersion1 = instrInitVersion < 2;

                var versionInfo = LORVENEXCommunicationAPIWrapper.GetFileVersion();

                if (versionInfo != null)
                {
                    Logger.LogInformation(instrLibName + " version '" + (versionInfo.FileVersion ?? string.Empty) + "'");
                }
                Logger.LogInformation(string.Format("{0} init version '{1}'", instrLibName, instrInitVersion));

                Logger.LogInformation(instrLibName + ": starting init for user '" + user + "'.");

                // On the older path the IP ranges and the TCP/IP switch are applied before the
                // native init, and the USB options in InitSettings are not passed on.
                if (useInitVersion1)
                {
                    SetIPAddressRanges(settings.IPAddressRanges);
                    if (settings.EnableTCPIP)
                        EnableTCPIPConnections();
                    // Initialisiert Kommunikationsmodul 
                    LORVENEXCommunicationAPIWrapper.InitVersion1(user, password);
                }
                else
                {
                    // On the newer path the TCP/IP and USB options travel in the struct passed by
                    // reference to Init, and IP ranges are set only after init returns.
                    LORVENEXCommunicationAPIWrapper.TInitSettingsEx conf = LORVENEXCommunicationAPIWrapper.TInitSettingsEx.Create();
                    conf.EnableTCPIPConnections = settings.EnableTCPIP;
                    conf.EnableUSB = settings.EnableUSB;
                    conf.USBAutoConnect = settings.USBAutoConnect;
                    LORVENEXCommunicationAPIWrapper.Init(user, password, ref conf);
                    SetIPAddressRanges(settings.IPAddressRanges);
                }
                // This is set before listening starts because OnEvent ignores every event while
                // the flag is false.
                IsInitialized = true;

                // This initial full refresh runs on the calling thread and raises InstrumentAdded
                // for each listed instrument that is not yet tracked.
                RefreshInstruments(InstrumentEventReason.Refresh, null);

                if (useAsyncWaitMethod)
                {
                    LORVENEXCommunicationAPIWrapper.StartWaitForEventAsync((a, b, c) => OnEvent(a, b, c, null));
                }
                else
                {
                    this.stopWaitForEvent = false;
                    // A background thread does not keep the process alive, so a wait that is still
                    // pending does not block process exit.
                    this.eventWaitThread = new Thread(WaitForEvent);
                    eventWaitThread.IsBackground = true;
                    eventWaitThread.Name = "WaitForEventThread";
                    eventWaitThread.Start();
                }
                Logger.LogInformation(instrLibName + ": init for user '" + user + "' successfully.");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "initalized for use '{0}' failed", user);
                throw;
            }
        }

        /// <summary>
        /// Shuts down in the reverse order of Init. It drops every event registration whatever its
        /// count, stops event listening and deinitialises the native module, then clears tracked
        /// instruments and connections.
        /// </summary>
        public void DeInit()
        {
            try
            {
                var instrLibName = LORVENEXCommunicationAPIWrapper.GetDllName();
                Logger.LogInformation(instrLibName + ": starting to deinit.");
                foreach (var eventId in registeredEventMessages.Keys.ToList())
                {
                    LORVENEXCommunicationAPIWrapper.UnregisterEventMessage(eventId);
                }
                registeredEventMessages.Clear();     
                
                if (useAsyncWaitMethod)
                {
                    LORVENEXCommunicationAPIWrapper.StopWaitForEventAsync();
                }
                else
                {
                    // WaitForEvent checks this flag only between waits, so its loop ends once the
                    // pending WaitForEventDataEx returns, or when a wait returns event code 0.
                    this.stopWaitForEvent = true;
                    LORVENEXCommunicationAPIWrapper.CancelWaitForEvent();
                    // The thread is not joined; only the reference is dropped.
                    eventWaitThread = null;
                }

                // Deinitialisiert Kommunikationsmodul 
                LORVENEXCommunicationAPIWrapper.DeInit();

                // From here on, events that reach OnEvent are ignored.
                IsInitialized = false;

                // Raises InstrumentRemoved for each instrument still tracked.
                ClearInstruments();

                connectedInstruments.Clear();

                Logger.LogInformation(instrLibName + ": deinit successfully.");
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "deinit failed");
                throw;
            }
        } 

        #endregion
        #endregion

        #region connection handling
        /// <summary>
        /// Identifiers for which InitConnection made a native connection; auto-connected USB
        /// instruments are never added.
        /// </summary>
        private List<String> connectedInstruments;
        /// <summary>
        /// In USB auto-connect mode any non-TCP/IP instrument counts as connected; otherwise only
        /// identifiers recorded by InitConnection count.
        /// </summary>
        public Boolean IsConnected(InstrumentInfo info, bool isUSBAutoConnect)
        {
            Guard.ThrowArgumentNullException(info);
            Guard.ThrowArgumentNullException(info.Identifier);
            if (isUSBAutoConnect && info.LinkType != LinkType.TCPIP)
                return true;
            return connectedInstruments.Contains(info.Identifier);
        }
        /// <summary>
        /// Does nothing when IsConnected is already true, so calling it twice opens one native
        /// connection. The identifier is recorded only after the native call succeeds.
        /// </summary>
        public void InitConnection(InstrumentInfo info, bool isUSBAutoConnect)
        {
            Guard.ThrowArgumentNullException(info);
            Guard.ThrowArgumentNullException(info.Identifier);
            try
            {
                if(IsConnected(info,isUSBAutoConnect))
                {
                    return;
                }
                LORVENEXCommunicationAPIWrapper.InitConnection(info.Identifier);
                connectedInstruments.Add(info.Identifier);
                Logger.LogInformation("init connection '{0}'", info);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "init connection '{0}' failed", info);
                throw;
            }
        }

        /// <summary>
        /// Mirrors InitConnection: it returns early when the instrument is not connected and never
        /// disconnects auto-connected non-TCP/IP instruments, so only connections this wrapper
        /// opened are closed.
        /// </summary>
        public void DeInitConnection(InstrumentInfo info, bool isUSBAutoConnect)
        {
            Guard.ThrowArgumentNullException(info);
            Guard.ThrowArgumentNullException(info.Identifier);
            try
            {
                if (!IsConnected(info,isUSBAutoConnect))
                    return;
                if(isUSBAutoConnect && info.LinkType != LinkType.TCPIP)
                {
                    return;
                }
                LORVENEXCommunicationAPIWrapper.DeInitConnection(info.Identifier);
                connectedInstruments.Remove(info.Identifier);
                Logger.LogInformation("deinit connection '{0}'", info);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "deinit connection '{0}' failed", info);
                throw;
            }
        }

        /// <summary>
        /// Only TCP/IP instruments get an address; any other link type returns without a native
        /// call.
        /// </summary>
        public void FillConnectionInfo(InstrumentInfo info)
        {
            Guard.ThrowArgumentNullException(info);
            Guard.ThrowArgumentNullException(info.Identifier);

            try
            {
                if (info.LinkType != LinkType.TCPIP)
                    return;
                var connectionInfo = LORVENEXCommunicationAPIWrapper.GetConnectionInfo(info.Identifier);
                // Splits the native connection text into non-empty lines and takes the second line
                // as the IP address. For lines A, blank, B, the blank line is dropped and B is
                // used. Fewer than two lines throws IndexOutOfRangeException, which is logged and
                // rethrown.
                string[] parameter = connectionInfo.Split(new string[] { Environment.NewLine },
                                StringSplitOptions.RemoveEmptyEntries);
                info.IPAddress = parameter[1];
                Logger.LogInformation("get connection info '{0}'", info);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "get connection info '{0}' failed", info);
                throw;
            }
        }
        #endregion
        #region RegisterEventMessage Für EventInfo
        /// <summary>
        /// Counts registrations per event id so that the native register and unregister calls
        /// happen only once per id.
        /// </summary>
        private Dictionary<uint, int> registeredEventMessages;
        /// <summary>
        /// Only the first registration of an id calls the native API; later ones just raise the
        /// count. Registering id 5 twice leaves a count of 2 after one native call.
        /// </summary>
        public void RegisterEventMessage(uint eventId)
        {
            try
            {
                int numberOfRegistrations = -1;
                if (registeredEventMessages.TryGetValue(eventId, out numberOfRegistrations))
                {
                    registeredEventMessages[eventId] = numberOfRegistrations + 1;
                    return;
                }
                registeredEventMessages[eventId] = 1;
                LORVENEXCommunicationAPIWrapper.RegisterEventMessage(eventId);
                // The logged command id is the event id with its top bit cleared, so 0x80000005
                // logs CommandId 5.
                var commandId = eventId & 0x7fffffff;
                Logger.LogInformation("register event message {{EventId={0}; CommandId:{1}}}", eventId, commandId);
            }
            catch (Exception ex)
            {
                var commandId = eventId & 0x7fffffff;
                Logger.LogError(ex, "register event message {{EventId={0}; CommandId:{1}}} failed", eventId, commandId);
                throw;
            }
        }

        /// <summary>
        /// Decrements the count and calls the native unregister only when the count reaches zero;
        /// unknown ids are ignored. With a count of 2, the first call leaves 1, and the second
        /// removes the entry and unregisters.
        /// </summary>
        public void UnregisterEventMessage(uint eventId)
        {
            try
            {
                int numberOfRegistrations = -1;
                if (registeredEventMessages.TryGetValue(eventId, out numberOfRegistrations) == false) return;
                numberOfRegistrations--;
                if (numberOfRegistrations > 0)
                {
                    registeredEventMessages[eventId] = numberOfRegistrations;
                    return;
                }
                registeredEventMessages.Remove(eventId);
                LORVENEXCommunicationAPIWrapper.UnregisterEventMessage(eventId);
                var commandId = eventId & 0x7fffffff;
                Logger.LogInformation("unregister event message {{EventId={0}; CommandId:{1}}}", eventId, commandId);
            }
            catch (Exception ex)
            {
                var commandId = eventId & 0x7fffffff;
                Logger.LogError(ex, "unregister event message {{EventId={0}; CommandId:{1}}} failed", eventId, commandId);
                throw;
            }
        }
        #endregion
        #region Dateneingabe

        /// <summary>
        /// Text round trip: Send, then Receive on the same identifier. If Send throws, Receive is
        /// never called.
        /// </summary>
        public string SendReceive(string identifier, string data)
        {
            Send(identifier, data);
            return Receive(identifier);
        }

        public void Send(string identifier, string data)
        {
            try
            {
                // Line breaks are removed only for the debug log; the data is sent unchanged.
                var normalizedOutput = data == null ? null : data.Replace("\r\n", string.Empty).Replace("\n", string.Empty);
                Logger.LogDebug("sending data to '{0}': {1}", identifier, normalizedOutput);
                LORVENEXCommunicationAPIWrapper.Send(identifier, data);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "send on '{0}' failed", identifier);
                throw;
            }
        }

        public string Receive(string identifier)
        {
            try
            {
                string answer = LORVENEXCommunicationAPIWrapper.Receive(identifier);
                Logger.LogDebug("received data from '{0}': {1}", identifier, answer);
                return answer;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "receiving from '{0}' failed", identifier);
                throw;
            }
        }


        #endregion
        #region "SendReceive für Binärdaten" 

        /// <summary>
        /// Before the answer is returned, it goes through BinaryCommandException.ThrowError with
        /// the command id. Anything thrown there is logged here and rethrown to the caller.
        /// </summary>
        public byte[] SendReceive(string identifier, UInt32 commandId, byte[] input, UInt32 destinationId)
        {
            try
            {
                Logger.LogDebug("sending/receiving binary data to '{0}'", identifier);
                byte[] answer = LORVENEXCommunicationAPIWrapper.SendReceive(identifier, commandId, input, 1, destinationId);
                BinaryCommandException.ThrowError(answer, commandId);
                return answer;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "sending/receiving binary data to '{0}' failed", identifier);
                throw;
            }
        }

        #endregion

        #region events and handler
        /// <summary>
        /// These are raised by AddInstrument, RemoveInstrument and SendInstrumentEvent while
        /// taskblock is held. They run either on the listener thread or on the thread calling Init
        /// or DeInit.
        /// </summary>
        public event EventHandler<InstrumentInfoEventArgs> InstrumentAdded;
        public event EventHandler<InstrumentInfoEventArgs> InstrumentRemoved;
        public event EventHandler<InstrumentEventParameterEventArgs> InstrumentEvent;

        /// <summary>
        /// Hook for subclasses, called before the matching public event. RemoveInstrument calls it
        /// before dropping the identifier from the connected list.
        /// </summary>
        protected virtual void OnInstrumentsRemoved(InstrumentInfo info)
        {
        }

        protected virtual void OnInstrumentsAdded(InstrumentInfo info)
        {
        }

        #endregion

        #region event listening
        private enum InstrumentEventReason
        {
            Refresh,
            Add,
            Remove
        }

        /// <summary>
        /// Runs for each event from the listener. Codes 1 and 2 trigger a targeted re-listing as an
        /// add or a remove, and any other code goes to SendInstrumentEvent. Exceptions are logged
        /// and swallowed, so the wait loop keeps running.
        /// </summary>
        private void OnEvent(uint receivedEvent, string identifier, uint parameter, byte[] resultData)
        {
            if (IsInitialized == false)
            {
                return;
            }
            try
            {
                var reason = InstrumentEventReason.Refresh;
                if (receivedEvent == 1u)
                {
                    reason = InstrumentEventReason.Add;
                    Logger.LogDebug("add instrument event from LORVENEXCommunication.dll");
                }

                if (receivedEvent == 2u)
                {
                    reason = InstrumentEventReason.Remove;
                    Logger.LogDebug("remove instrument event from LORVENEXCommunication.dll");
                }

                if ((receivedEvent == 1u)
                    || (receivedEvent == 2u))
                {
                    RefreshInstruments(reason, identifier);
                }
                else
                {
                    SendInstrumentEvent(receivedEvent, identifier, parameter, resultData);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "send receive on '{0}' failed", identifier);
            }
        }

        /// <summary>
        /// Looks up the tracked instrument by identifier and raises InstrumentEvent. Events for
        /// identifiers not in Instruments are dropped silently, and a null identifier throws, which
        /// OnEvent logs.
        /// </summary>
        private void SendInstrumentEvent(uint receivedEvent, string identifier, uint parameter, byte[] resultData)
        {
            lock (taskblock)
            {
                try
                {
                    Guard.ThrowArgumentNullException(identifier);
                    var firstOrDefault = Instruments.FirstOrDefault(i => i.Identifier == identifier);

                    if (firstOrDefault == null)
                        return;

                    var args = new InstrumentEventParameterEventArgs(firstOrDefault, new InstrumentEventParameter(receivedEvent, parameter, resultData));

                    InstrumentEvent?.Invoke(this, args);
                    Logger.LogDebug("on event '{0}'", args);
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "on event failed", identifier);
                    throw;
                }
            }
        }

        /// <summary>
        /// Re-reads the full native instrument list as XML on every call. Refresh diffs by
        /// identifier, removing vanished instruments before adding new ones. Add and Remove touch
        /// only the given identifier, and a blank identifier changes nothing.
        /// </summary>
        private void RefreshInstruments(InstrumentEventReason reason, string instrumentdentifier)
        {
            try
            {
                Logger.LogDebug("refresh instruments in event thread");

                lock (taskblock)
                {
                    var listing = LORVENEXCommunicationAPIWrapper.ListAllInstruments();
                    var list = XmlDocumentOperations.Load<InstrumentInfoCollection>(listing);

                    if (reason == InstrumentEventReason.Refresh)
                    {
                        // ToList takes a copy because RemoveInstrument changes Instruments during
                        // the loop.
                        foreach (var info in Instruments.ToList())
                        {
                            if (list.FirstOrDefault(i => i.Identifier == info.Identifier) == null)
                            {
                                RemoveInstrument(info);
                            }
                        }
                        foreach (var info in list)
                        {
                            if (Instruments.FirstOrDefault(i => i.Identifier == info.Identifier) == null)
                            {
                                AddInstrument(info);
                            }
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(instrumentdentifier))
                        {
                            if (reason == InstrumentEventReason.Add)
                            {
                                var instrument = list.FirstOrDefault(i => i.Identifier == instrumentdentifier);
                                // The Any check stops a repeated add event from creating a
                                // duplicate; an add for an identifier missing from the fresh
                                // listing is ignored.
                                if ((instrument != null) && (Instruments.Any(i => i.Identifier == instrumentdentifier) == false))
                                {
                                    AddInstrument(instrument);
                                }
                            }
                            else if (reason == InstrumentEventReason.Remove)
                            {
                                // Removal looks in the tracked Instruments, so it works whether or
                                // not the fresh listing still contains the identifier.
                                var instrument = Instruments.FirstOrDefault(i => i.Identifier == instrumentdentifier);
                                if (instrument != null)
                                {
                                    RemoveInstrument(instrument);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "refresh instruments in event thread failed");
                throw;
            }
        }

        /// <summary>
        /// Removes every tracked instrument through RemoveInstrument so that subscribers get
        /// InstrumentRemoved for each one.
        /// </summary>
        private void ClearInstruments()
        {
            try
            {
                Logger.LogDebug("clear instruments");
                lock (taskblock)
                {
                    foreach (var info in Instruments.ToList())
                    {
                        RemoveInstrument(info);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "clear instruments failed");
                throw;
            }
        }

        /// <summary>
        /// The order is list removal, subclass hook, connection-record cleanup, then the public
        /// event, so handlers already see the instrument gone from Instruments.
        /// </summary>
        private void RemoveInstrument(InstrumentInfo info)
        {
            Logger.LogInformation("remove instrument '{0}'", info);
            Instruments.Remove(info);

            OnInstrumentsRemoved(info);
            if (!string.IsNullOrEmpty(info.Identifier))
            {
                if (connectedInstruments.Contains(info.Identifier))
                {
                    connectedInstruments.Remove(info.Identifier);
                }
            }

            InstrumentRemoved?.Invoke(this, new InstrumentInfoEventArgs(info));
        }

        /// <summary>
        /// Adds first, so InstrumentAdded handlers already find the instrument in Instruments.
        /// </summary>
        private void AddInstrument(InstrumentInfo info)
        {
            Logger.LogInformation("add instrument '{0}'", info);
            Instruments.Add(info);
            OnInstrumentsAdded(info);
            InstrumentAdded?.Invoke(this, new InstrumentInfoEventArgs(info));
        }

        /// <summary>
        /// DeInit runs only while the wrapper is initialised, so disposing an uninitialised wrapper
        /// makes no native calls.
        /// </summary>
        public void Dispose()
        {
            if (IsInitialized)
                DeInit();
        }

        private Thread eventWaitThread = null;

        /// <summary>
        /// Volatile because the DeInit caller writes it and the wait thread reads it.
        /// </summary>
        private volatile bool stopWaitForEvent = false;

        /// <summary>
        /// Loop body of the background thread: it waits for the next event and dispatches it until
        /// the stop flag is set or a wait returns event code 0.
        /// </summary>
        private void WaitForEvent()
        {
            try
            {
                while (!stopWaitForEvent)
                {
                    var data = LORVENEXCommunicationAPIWrapper.WaitForEventDataEx(7u);
                    if (data.ReceivedEvent == 0u
                        || !Thread.CurrentThread.IsAlive)
                    {
                        break;
                    }
                    OnEvent(data.ReceivedEvent, data.Identifier, data.Param, data.ResultData);
                }
            }
            catch (ThreadAbortException)
            {
                ; // tritt ein wenn die Methode WaitForEvent aufgerufen wird während LORVENEXCommunicationAPIWrapper__DeInit() abgearbeitet wird
            }
        }

        /// <summary>
        /// Unboxes a WaitForEventExResult and dispatches its fields to OnEvent in the same way
        /// WaitForEvent does.
        /// </summary>
        private void DoCallEvent(object args)
        {
            try
            {
                var data = (WaitForEventExResult)args;
                OnEvent(data.ReceivedEvent, data.Identifier, data.Param, data.ResultData);
            }
            catch (ThreadAbortException)
            {
                ; // tritt ein wenn die Methode WaitForEvent aufgerufen wird während LORVENEXCommunicationAPIWrapper__DeInit() abgearbeitet wird
            }
        }

        #endregion
        #region Private Member Funktionen

        /// <summary>
        /// Joins the addresses with ", ", so addresses A and B give "A, B". Null or empty input
        /// returns an empty string early, which also keeps Aggregate from throwing on an empty
        /// sequence.
        /// </summary>
        internal static string ToString(IEnumerable<System.Net.IPAddress> addresses)
        {

            if (addresses == null || !addresses.Any()) return string.Empty;
            return addresses.Select(x => x.ToString()).Aggregate((a1, a2) => a1 + ", " + a2);
        }

        #endregion
    }

    /// <summary>
    /// Event data for InstrumentEvent: the tracked instrument plus the event code, parameter and
    /// payload.
    /// </summary>
    class InstrumentEventParameterEventArgs : InstrumentInfoEventArgs
    {
        public InstrumentEventParameter Parameter { get; private set; }

        public InstrumentEventParameterEventArgs(InstrumentInfo info, InstrumentEventParameter parameter)
            : base(info)
        {
            this.Parameter = parameter;
        }
    }

    /// <summary>
    /// Event data for InstrumentAdded and InstrumentRemoved, carrying the affected instrument.
    /// </summary>
    class InstrumentInfoEventArgs : EventArgs
    {
        public InstrumentInfo InstrumentInfo { get; private set; }

        public InstrumentInfoEventArgs(InstrumentInfo info)
        {
            this.InstrumentInfo = info;
        }
    }
}
