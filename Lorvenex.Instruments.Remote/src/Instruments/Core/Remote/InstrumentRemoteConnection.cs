/*
 * Keeps a client connection to a remote instruments server, using a SignalR hub for pushed
 * notifications and plain HTTP requests for commands. Start opens the hub and marks the connection
 * running and online, then loads the server's instrument list on a background task. From then on,
 * hub callbacks add or remove entries in the Instruments collection, or raise InstrumentEvent for
 * known instruments. Every request method first checks that the connection is running and online.
 * It then sends the request with a fresh HttpClient and blocks until the response arrives. Stop,
 * Dispose or a closed hub tears the connection down and empties Instruments, raising
 * InstrumentRemoved for each entry.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments;
using Lorvenex.Internal;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Logging;
namespace Lorvenex.Instruments.Core.Remote
{
    internal class InstrumentRemoteConnection : NotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Creates the logger for the runtime type, so a derived class logs under its own name.
        /// Also creates the lock object and an empty instrument collection before any hub callback
        /// can touch them.
        /// </summary>
        public InstrumentRemoteConnection()
        {
            this.Logger = Lorvenex.Logging.LoggerManager.CreateLogger(this.GetType());
            this.taskblock = new Object();
            this.Instruments = new ObservableCollection<Lorvenex.Data.Communication.InstrumentEntry>();
        }

        protected ILogger Logger { get; set; }

        /// <summary>
        /// Live list of instruments reported by the server. It changes only through AddInstrument
        /// and RemoveInstrument, which callers reach while holding taskblock. Entries are matched
        /// with CompareOperations.Equal, not by reference.
        /// </summary>
        public ObservableCollection<Lorvenex.Data.Communication.InstrumentEntry> Instruments { get; private set; }

        public event EventHandler<InstrumentEntryEventArgs> InstrumentAdded;

        public event EventHandler<InstrumentEntryEventArgs> InstrumentRemoved;

        public event EventHandler<InstrumentEventParameterEventArgs> InstrumentEvent;

        public string Address
        {
            get
            {
                return this.address;
            }
            private set
            {
                this.SetProperty<string>(value, out this.address, "Address");
            }
        }

        public bool IsRunning
        {
            get
            {
                return this.isRunning;
            }
            set
            {
                this.SetProperty<bool>(value, out this.isRunning, "IsRunning");
            }
        }

        public bool IsOnline
        {
            get
            {
                return this.isOnline;
            }
            set
            {
                this.SetProperty<bool>(value, out this.isOnline, "IsOnline");
            }
        }

        /// <summary>
        /// Connects to the hub at the given address and throws InvalidOperationException if already
        /// running. If connecting fails, the exception is logged and rethrown, and IsRunning stays
        /// false, so Start can be called again.
        /// </summary>
        public void Start(string address)
        {
            try
            {
                if (this.IsRunning)
                {
                    throw new InvalidOperationException("Already running.");
                }
                Guard.ThrowArgumentNullException(address);
                if (!address.StartsWith("http://"))
                {
                    address = "http://" + address;
                }
                String uri = address + InstrumentRemoteConnection.HubUri;
                this.hubConnection = new HubConnectionBuilder().WithUrl(uri).Build();

                // Handlers are registered before StartAsync so that no pushed message arriving
                // right after the connection opens goes unhandled. The returned subscriptions are
                // kept so Stop can dispose them.
                this.hubConnection.Closed += OnHubConnectionClosed;
                this.instrumentAddedHub = this.hubConnection.On<string>("instrumentAdded", xml => this.OnInstrumentAdded(xml));
                this.instrumentRemovedHub = this.hubConnection.On<string>("instrumentRemoved", xml => this.OnInstrumentRemoved(xml));
                this.instrumentEventHub = this.hubConnection.On<uint, string, string, uint, byte[]>("instrumentEvent", new Action<uint, string, string, uint, byte[]>(this.OnInstrumentEventAsync));
                // Blocks the caller until the hub connection is open. A failure surfaces as an
                // AggregateException, which the catch below logs and rethrows.
                this.hubConnection.StartAsync().Wait();
           
                // The flags must be set before the refresh task starts, because SendReceive calls
                // ThrowNoRunning and would reject the request while IsRunning or IsOnline is still
                // false.
                this.Address = address;
                this.IsRunning = true;
                this.IsOnline = true;
                Logger.LogInformation("instrument remote connection started at '{0}'", new object[] { address });
                // The initial instrument list is fetched on a background task, so Start does not
                // wait for the HTTP request. Errors there are only logged. Entries already added
                // by hub pushes are kept, because RefreshInstruments merges instead of rebuilding.
                Task.Factory.StartNew(() =>
                {
                    RefreshInstrumentsFromTask();
                });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "instrument remote connection starting at '{0}' failed", new object[] { address });
                throw;
            }
        }

        /// <summary>
        /// Only logs the error. It is called from OnHubConnectionClosed when the hub closes with an
        /// exception.
        /// </summary>
        private void OnHubConnectionError(Exception e)
        {
            this.Logger.LogError(e, "hub connection error", new object[] {});
        }

        /// <summary>
        /// Target of the "instrumentEvent" hub message. It forwards the five values unchanged to
        /// OnInstrumentEvent.
        /// </summary>
        private void OnInstrumentEventAsync(uint receivedEvent, string providerIdentifier, string identifier, uint parameter, byte[] resultData)
        {
                this.OnInstrumentEvent(receivedEvent, providerIdentifier, identifier, parameter, resultData);
        }

        /// <summary>
        /// Passes false to ThrowNoRunning so a connection whose hub has already closed (running but
        /// offline) can still be stopped. Throws only if the connection is not running at all.
        /// </summary>
        public void Stop()
        {
            try
            {
                this.ThrowNoRunning(false);
                // Hub teardown runs only while online. After OnHubConnectionClosedHandler has run,
                // hubConnection is already null and IsOnline is false, so this block is skipped.
                if (this.IsOnline)
                {
                    this.instrumentAddedHub.Dispose();
                    this.instrumentRemovedHub.Dispose();
                    this.instrumentEventHub.Dispose();
                    this.hubConnection.Closed -= OnHubConnectionClosed;
                    this.hubConnection.StopAsync().Wait();
                    this.hubConnection.DisposeAsync().AsTask().Wait();
                    this.hubConnection = null;
                    this.instrumentAddedHub = null;
                    this.instrumentRemovedHub = null;
                    this.instrumentEventHub = null;
                }
                this.Address = null;
                // Merging with an empty collection removes every entry and raises
                // InstrumentRemoved for each one.
                this.RefreshInstruments(new InstrumentEntryCollection());
                this.IsRunning = false;
                this.IsOnline = false;
                Logger.LogInformation("instrument remote connection stopped at '{0}'", new object[] { this.Address });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "instrument remote connection stopped at '{0}' failed", new object[] { this.Address });
                throw;
            }
        }

        /// <summary>
        /// Asks the server for its version with GET {Address}/data/version and throws
        /// InvalidServerVersionException unless the text equals "1.2". It does not check IsRunning.
        /// </summary>
        public void CheckVersion()
        {
            string version = "1.2";
            string uri = "data/version";
            string value = "1.0";
            try
            {
                // Any exception in this block is swallowed, including a null Address, a failed
                // request or a non-success status. The value then stays "1.0", so the comparison
                // below throws InvalidServerVersionException in every failure case.
                using (var httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(Address);
                    httpClient.DefaultRequestHeaders.Add("User-Agent", GetAgent());
                    var uriTemp = string.Format("{0}/{1}", Address, uri);
                    var response = httpClient.GetAsync(uriTemp);
                    response.Wait();
                    var httpResponseMessage = response.Result;
                    httpResponseMessage.EnsureSuccessStatusCode();
                    var requestContent = httpResponseMessage.Content.ReadAsStringAsync();
                    requestContent.Wait();
                    if (requestContent.Exception != null)
                    {
                        throw new HttpRequestException(requestContent.Exception.Message, requestContent.Exception);
                    }
                    value = requestContent.Result;
                }
            }
            catch (Exception)
            {
            }
            if (value != version)
            {
                throw new InvalidServerVersionException("Invalid instrument server 'Version " + value + "': connect only server with 'Version " + version + "'");
            }
        }

        /// <summary>
        /// Sends a GET to {Address}/{uri} and returns the response body as a string. For example,
        /// "data/instruments" becomes a GET to {Address}/data/instruments. Throws when not running
        /// or offline, and for a non-success status.
        /// </summary>
        public string SendReceive(string uri)
        {
            try
            {
                ThrowNoRunning();
                Guard.ThrowArgumentNullException(uri);

                // Each call creates and disposes its own HttpClient, and the User-Agent header is
                // rebuilt for each request.
                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(Address);
                    httpClient.DefaultRequestHeaders.Add("User-Agent", GetAgent());
                    string uriTemp = string.Format("{0}/{1}", Address, uri);
                    Logger.LogDebug("send/receive to '{0}'", new object[] {uriTemp});
                    var response = httpClient.GetAsync(uriTemp);
                    response.Wait();
                    var httpResponseMessage = response.Result;
                    httpResponseMessage.EnsureSuccessStatusCode();
                    var requestContent = httpResponseMessage.Content.ReadAsStringAsync();
                    requestContent.Wait();
                    if (requestContent.Exception != null)
                    {
                        throw new HttpRequestException(requestContent.Exception.Message, requestContent.Exception);
                    }
                    return requestContent.Result;
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "instrument remote invoke '{0}/{1}' failed", new object[] { Address, uri });
                throw;
            }
        }

        /// <summary>
        /// Sends a caller-built envelope through the POST overload and returns the text result. The
        /// data argument is checked for null only; the envelope already carries the payload. Throws
        /// FormatException if the reply is binary or contains no result.
        /// </summary>
        public string SendReceive(string uri, InstrumentEntry entry, string data, string envelopeXml)
        {
            try
            {
                ThrowNoRunning();
                Guard.ThrowArgumentNullException(uri);
                Guard.ThrowArgumentNullException(entry);
                Guard.ThrowArgumentNullException(data);
                Guard.ThrowArgumentNullException(envelopeXml);

                var commandResult = SendReceive(uri, envelopeXml);
                if (commandResult.IsBinary || !commandResult.ContainsResult)
                {
                    throw new FormatException();
                }

                Logger.LogDebug("remote send/receive '{0}' to '{1}'", new object[] { uri, entry });
                return commandResult.Data;
            }
            catch (Exception e)
            {
                Logger.LogError(e, "remote send/receive '{0}' to '{1}' failed", new object[] { uri, entry });
                throw;
            }
       }

        /// <summary>
        /// Wraps data for the entry into an envelope and posts it. The reply must be a text reply
        /// with no result; a binary reply or one that contains a result causes a FormatException.
        /// </summary>
        public void Send(string uri, InstrumentEntry entry, string data)
        {
            try
            {
                ThrowNoRunning();
                Guard.ThrowArgumentNullException(uri);
                Guard.ThrowArgumentNullException(entry);
                Guard.ThrowArgumentNullException(data);

                string envelopeXml = RemoteEnvelopOperations.ToRemoteEnvelope(entry, data, false);
                var commandResult = SendReceive(uri, envelopeXml);
                if (commandResult.IsBinary || commandResult.ContainsResult)
                {
                    throw new FormatException();
                }

                Logger.LogDebug("remote send '{0}' to '{1}'", new object[] {uri, entry});
            }
            catch (Exception e)
            {
                Logger.LogError(e, "remote send '{0}' to '{1}' failed", new object[] { uri, entry });
                throw;
            }
        }

        /// <summary>
        /// Builds an envelope that holds only the entry, posts it, and returns the text result.
        /// Like the text SendReceive, it requires a non-binary reply that contains a result.
        /// </summary>
        public string Receive(string uri, InstrumentEntry entry)
        {
            try
            {
                ThrowNoRunning();
                Guard.ThrowArgumentNullException(uri);
                Guard.ThrowArgumentNullException(entry);

                string envelopeXml = RemoteEnvelopOperations.ToRemoteEnvelope(entry);
                var commandResult = SendReceive(uri, envelopeXml);
                if (commandResult.IsBinary || !commandResult.ContainsResult)
                {
                    throw new FormatException();
                }

                Logger.LogDebug("remote receive '{0}' from '{1}'", new object[] { uri, entry });
                return commandResult.Data;
            }
            catch (Exception e)
            {
                Logger.LogError(e, "remote receive '{0}' from '{1}' failed", new object[] { uri, entry });
                throw;
            }
        }

        /// <summary>
        /// Binary command path: commandId, input and destinationId go into the envelope, and the
        /// reply must be binary, otherwise a FormatException is thrown. Returns the binary payload
        /// from the reply.
        /// </summary>
        public byte[] SendReceive(string uri, InstrumentEntry entry, uint commandId, byte[] input, uint destinationId)
        {
            try
            {
                ThrowNoRunning();
                Guard.ThrowArgumentNullException(uri);
                Guard.ThrowArgumentNullException(entry);

                string envelopeXml = RemoteEnvelopOperations.ToRemoteEnvelope(entry, commandId, input, destinationId);
                var commandResult = SendReceive(uri, envelopeXml);
                if (!commandResult.IsBinary)
                {
                    throw new FormatException();
                }

                Logger.LogDebug("remote send/receive binary command {{CommandId={2};DestinationId={3}}} '{0}' to '{1}'", new object[] { uri, entry, commandId, destinationId });
                return commandResult.BinaryData;
            }
            catch (Exception e)
            {
                Logger.LogError(e, "remote send/receive binary '{0}' to '{1}' failed", new object[] { uri, entry });
                throw;
            }
        }

        /// <summary>
        /// Common transport for all envelope methods: it POSTs the XML as UTF-8 "application/xml"
        /// to {Address}/{uri} and parses the reply body into a RemoteCommandResult. Each caller
        /// then checks IsBinary and ContainsResult against what it expects.
        /// </summary>
        public RemoteCommandResult SendReceive(string uri, string envelopeXml)
        {
            try
            {
                ThrowNoRunning();
                Guard.ThrowArgumentNullException(uri);
                Guard.ThrowArgumentNullException(envelopeXml);

                using (HttpClient httpClient = new HttpClient())
                {
                    httpClient.BaseAddress = new Uri(Address);
                    httpClient.DefaultRequestHeaders.Add("User-Agent", GetAgent());
                    var httpContent = new StringContent(envelopeXml, Encoding.UTF8, "application/xml");
                    string uriTemp = string.Format("{0}/{1}", Address, uri);
                    var response = httpClient.PostAsync(uriTemp, httpContent);
                    response.Wait();
                    var httResponseMessage = response.Result;
                    httResponseMessage.EnsureSuccessStatusCode();
                    var resultContent = httResponseMessage.Content.ReadAsStringAsync();
                    resultContent.Wait();
                    // After Wait() returns, Exception can only be null here, because a faulted
                    // task makes Wait() throw first. The same holds for the matching checks in the
                    // GET methods.
                    if (resultContent.Exception != null)
                    {
                        throw new HttpRequestException(resultContent.Exception.Message, resultContent.Exception);
                    }
                    return RemoteEnvelopOperations.ParseRemoteCommandResult(resultContent.Result);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "instrument remote send receive '{0}' failed", new object[] { uri});
                throw;
            }
        }

        /// <summary>
        /// Asks the server to forward an event for the entry. Any non-binary reply is accepted.
        /// After this call, matching events arrive through the "instrumentEvent" hub message and
        /// InstrumentEvent.
        /// </summary>
        public void RegisterEventMessage(string uri, InstrumentEntry entry, uint eventId)
        {
            try
            {
                ThrowNoRunning();
                Guard.ThrowArgumentNullException(uri);
                Guard.ThrowArgumentNullException(entry);

                string envelopeXml = RemoteEnvelopOperations.ToRemoteEnvelopeRegisterEventMessage(entry, eventId);
                var commandResult = SendReceive(uri, envelopeXml);
                if (commandResult.IsBinary)
                {
                    throw new FormatException();
                }

                // The CommandId logged is eventId with its top bit cleared. For example, eventId
                // 0x80000005 is logged with CommandId 5, and 0x00000005 also gives 5.
                Logger.LogDebug("remote register event {{EventId={2};CommandId={3}}} '{0}' to '{1}'", new object[] { uri, entry, eventId, eventId & 0x7FFFFFFF });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "remote register event failed {{EventId={2};CommandId={3}}} '{0}' to '{1}'", new object[] { uri, entry, eventId, eventId & 0x7FFFFFFF });
                throw;
            }
        }

        /// <summary>
        /// Mirrors RegisterEventMessage with the unregister envelope. Any non-binary reply is
        /// accepted, and the same masked CommandId is logged.
        /// </summary>
        public void UnregisterEventMessage(string uri, InstrumentEntry entry, uint eventId)
        {
            try
            {
                ThrowNoRunning();
                Guard.ThrowArgumentNullException(uri);
                Guard.ThrowArgumentNullException(entry);

                string envelopeXml = RemoteEnvelopOperations.ToRemoteEnvelopeUnregisterEventMessage(entry, eventId);
                var commandResult = SendReceive(uri, envelopeXml);
                if (commandResult.IsBinary)
                {
                    throw new FormatException();
                }

                Logger.LogDebug("remote unregister event {{EventId={2};CommandId={3}}} '{0}' to '{1}'", new object[] { uri, entry, eventId, eventId & 0x7FFFFFFF });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "remote unregister event failed {{EventId={2};CommandId={3}}} '{0}' to '{1}'", new object[] { uri, entry, eventId, eventId & 0x7FFFFFFF });
                throw;
            }
        }

        #region HubConnection

        /// <summary>
        /// Called by SignalR when the hub connection closes. A non-null exception means the close
        /// was not requested and is logged as an error. The instrument list is then emptied and the
        /// hub is torn down. IsRunning stays true, so later requests fail in ThrowNoRunning with
        /// the "connection lost" message until Stop and Start are called.
        /// </summary>
        private Task OnHubConnectionClosed(Exception e)
        {
            if (e != null)
            {
                OnHubConnectionError(e);
            }
            Logger.LogInformation("instrument hub connection closed '{0}'", new object[] { this.Address});
            this.RefreshInstruments(new InstrumentEntryCollection());
            OnHubConnectionClosedHandler();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Detaches the close handler and disposes the hub, then sets IsOnline to false. The
        /// IsOnline check keeps the teardown to a single run.
        /// </summary>
        private void OnHubConnectionClosedHandler()
        {
            if (this.IsOnline)
            {
                this.hubConnection.Closed -= OnHubConnectionClosed;
                this.hubConnection.StopAsync().Wait();
                this.hubConnection.DisposeAsync().AsTask().Wait();
                this.hubConnection = null;
                this.IsOnline = false;
            }
        }

        /// <summary>
        /// Handles the "instrumentAdded" push. The XML is parsed into an InstrumentEntry, which is
        /// added only if no equal entry exists. An entry already loaded by the refresh task is not
        /// duplicated. Parse errors are logged and never reach SignalR.
        /// </summary>
        private void OnInstrumentAdded(string xml)
        {
            try
            {
                var entry = XmlDocumentOperations.Load<InstrumentEntry>(xml);
                Logger.LogInformation("instrument added '{0}'", new object[] { entry });
                lock (taskblock)
                {
                    // The existence check and the add share one lock with RefreshInstruments. A
                    // push and the background refresh can therefore not both add the same
                    // instrument.
                    if (this.Instruments.FirstOrDefault((i) => CompareOperations.Equal(i, entry)) == null)
                    {
                        this.AddInstrument(entry);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "instrument adding '{0}' failed", new object[] { xml });
            }
        }

        /// <summary>
        /// Handles the "instrumentRemoved" push. The entry found in the collection is removed, not
        /// the parsed one, because matching uses CompareOperations.Equal. An unknown instrument is
        /// ignored.
        /// </summary>
        private void OnInstrumentRemoved(string xml)
        {
            try
            {
                var entry = XmlDocumentOperations.Load<InstrumentEntry>(xml);
                Logger.LogInformation("instrument removed '{0}'", new object[] { entry });
                lock (taskblock)
                {
                    var i = this.Instruments.FirstOrDefault((v) => CompareOperations.Equal(v, entry));
                    if (i != null)
                    {
                        this.RemoveInstrument(i);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "instrument removing '{0}' failed", new object[] { xml });
            }
        }

        /// <summary>
        /// Looks up the instrument by provider identifier and identifier. An event for an
        /// instrument not in the list throws, and the catch below turns that into a logged error,
        /// so the event is dropped. Known instruments get an InstrumentEventParameter raised
        /// through InstrumentEvent.
        /// </summary>
        private void OnInstrumentEvent(uint receivedEvent, string providerIdentifier, string identifier, uint parameter, byte[] resultData)
        {
            try
            {
                Guard.ThrowArgumentNullException(providerIdentifier);
                Guard.ThrowArgumentNullException(identifier);
                var instrument = this.Instruments.FirstOrDefault(i => CompareOperations.Equal(i, providerIdentifier, identifier));
                if (instrument == null)
                {
                    throw new InvalidOperationException(String.Format("Event received for unknown instrument '{0}/{1}'.", providerIdentifier, identifier));
                }
                var eventParameter = new InstrumentEventParameter(receivedEvent, parameter, resultData);
                Logger.LogDebug("instrument event '{0}' with '{1}'", new object[] { instrument, eventParameter });
                this.RaiseInstrumentEvent(instrument, eventParameter);
            }
            catch (Exception e)
            {
                Logger.LogError(e, "instrument event failed", new object[] { });
            }
        }
        #endregion

        /// <summary>
        /// Stops only when running. Disposing an idle or already stopped connection does nothing.
        /// </summary>
        public void Dispose()
        {
            if (this.IsRunning)
            {
                this.Stop();
            }
        }

        #region private methods

        /// <summary>
        /// Runs on the task started by Start. It fetches "data/instruments" and merges the parsed
        /// list into Instruments. Failures are logged only, leaving the list as the hub pushes have
        /// built it.
        /// </summary>
        private void RefreshInstrumentsFromTask()
        {
            try
            {
                InstrumentEntryCollection instruments = null;
                instruments = XmlDocumentOperations.Load<InstrumentEntryCollection>(this.SendReceive("data/instruments"));
                this.RefreshInstruments(instruments);
            }
            catch (Exception e)
            {
                Logger.LogError(e, "refresh instrument from task failed", new object[] { });
            }
        }

        /// <summary>
        /// Brings Instruments in line with the given collection in two passes. First it removes
        /// entries missing from the collection, then it adds collection entries that are not yet
        /// present. For example, current {A, B} and new {B, C} removes A and adds C, while B keeps
        /// its existing object.
        /// </summary>
        private void RefreshInstruments(InstrumentEntryCollection instrumentsCollection)
        {
            try
            {
               lock (taskblock)
                {
                    // ToList takes a snapshot, because RemoveInstrument changes Instruments while
                    // the loop is running.
                    foreach (var instrument in this.Instruments.ToList())
                    {
                        if (instrumentsCollection.FirstOrDefault((i) => CompareOperations.Equal(i, instrument)) == null)
                        {
                            this.RemoveInstrument(instrument);
                        }
                    }
                    foreach (var instrument in instrumentsCollection)
                    {
                        if (this.Instruments.FirstOrDefault((i) => CompareOperations.Equal(i, instrument)) == null)
                        {
                            this.AddInstrument(instrument);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "refresh instruments failed", new object[] { });
            }
        }


        /// <summary>
        /// The entry is added to the collection before InstrumentAdded is raised, so handlers
        /// already see it in Instruments. Handler exceptions are caught and logged, and the entry
        /// stays in the list. Callers hold taskblock, so handlers run inside that lock.
        /// </summary>
        private void AddInstrument(InstrumentEntry instrument)
        {
            try
            {
                this.Instruments.Add(instrument);
                if (InstrumentAdded != null)
                {
                    InstrumentAdded(this, new InstrumentEntryEventArgs(instrument));
                }
                Logger.LogInformation("add instrument '{0}'", new object[] { instrument });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "adding instrument '{0}' failed", new object[] { instrument });
            }
        }

        /// <summary>
        /// Removes the entry, then raises InstrumentRemoved. As with AddInstrument, handler
        /// exceptions are logged and not rethrown.
        /// </summary>
        private void RemoveInstrument(InstrumentEntry instrument)
        {
            try
            {
                this.Instruments.Remove(instrument);
                if (InstrumentRemoved != null)
                {
                    InstrumentRemoved(this, new InstrumentEntryEventArgs(instrument));
                }
                Logger.LogInformation("remove instrument '{0}'", new object[] { instrument });
            }
            catch (Exception e)
            {
                Logger.LogError(e, "removing instrument '{0}' failed", new object[] { instrument });
            }
        }

        /// <summary>
        /// Wraps the instrument and parameter in event args and raises InstrumentEvent. Subscriber
        /// exceptions are logged so they never reach the hub callback.
        /// </summary>
        private void RaiseInstrumentEvent(InstrumentEntry instrument, InstrumentEventParameter parameter)
        {
            try
            {
                var args = new InstrumentEventParameterEventArgs(instrument, parameter);
                if (InstrumentEvent != null)
                {
                    InstrumentEvent(this, args);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(e, "raise instrument event '{0}' for '{1}' failed", new object[] { instrument, parameter });
            }
        }

        /// <summary>
        /// Guard for request methods. It throws if the connection was never started or has been
        /// stopped. By default it also throws when the hub has closed, with a message that names
        /// the server address.
        /// </summary>
        private void ThrowNoRunning(bool withIsOnline = true)
        {
            if (!IsRunning)
            {
                throw new InvalidOperationException("InstrumentRemoteConnection is not running.");
            }
            if (withIsOnline && !IsOnline)
            {
                throw new InvalidOperationException(String.Format("Connection to InstrumentsServer lost: please restart InstrumentsServer at {0}.", Address));
            }
        }

        /// <summary>
        /// Builds the User-Agent value from the name and version of this assembly and of the
        /// assembly that contains DataValueBase.
        /// </summary>
        private string GetAgent()
        {
            return string.Format("LORVENEX Instruments Services/{0} ({1}) LORVENEX Data Services/{2} ({3})", GetVersion(System.Reflection.Assembly.GetExecutingAssembly()), GetName(System.Reflection.Assembly.GetExecutingAssembly()), GetVersion(typeof(Lorvenex.Data.DataValueBase).Assembly), GetName(typeof(Lorvenex.Data.DataValueBase).Assembly));
        }

        private string GetVersion(System.Reflection.Assembly assembly)
        {
            System.Version str = assembly.GetName().Version;
            if (str == null)
            {
                return "1.0.0.0";
            }
            return str.ToString();
        }

        private string GetName(System.Reflection.Assembly assembly)
        {
            return assembly.GetName().Name;
        }
        #endregion

        private string address;
        private bool isRunning;
        private bool isOnline;
        private HubConnection hubConnection;
        private IDisposable instrumentAddedHub;
        private IDisposable instrumentRemovedHub;
        private IDisposable instrumentEventHub;
        /// <summary>
        /// Lock object that guards changes to Instruments. Hub callbacks, the background refresh,
        /// Stop and a closed hub can all run on different threads.
        /// </summary>
        private Object taskblock;

        /// <summary>
        /// Path appended to the address to form the SignalR hub URL in Start.
        /// </summary>
        private const string HubUri = "/signalr";
    }
}
