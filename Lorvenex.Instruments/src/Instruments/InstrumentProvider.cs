/*
 * Tracks the instruments a derived provider reports and turns its abstract hooks into logged,
 * argument-checked public calls for text, XML-object and binary commands and for event
 * registration. A derived class reports devices through the InstrumentInfo overloads of
 * OnInstrumentAdded, OnInstrumentRemoved and OnInstrumentEvent. These build or look up an
 * InstrumentEntry, update the shared entry list under the ThreadOperations lock, and raise the
 * matching public event. Callers then talk to an entry or Instrument through the Send, Receive and
 * SendReceive families, which all end in the protected On* hooks. OnRun sets IsRunning to true;
 * Stop calls OnStop, removes every tracked entry and clears IsRunning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.COM;
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;
using Lorvenex.Internal;

namespace Lorvenex.Instruments
{

    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this type
    /// only through the interfaces it implements, such as IInstrumentProvider.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("B7EA70C6-076B-4065-9FCE-BDA2720282FC")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public abstract class InstrumentProvider : NotifyPropertyChanged, IInstrumentProvider, IDisposable
    {
        /// <summary>
        /// Each entry the provider currently tracks. It is read and changed only inside the
        /// ThreadOperations.InstrumentLockProviderObject lock, and outside code sees only the
        /// copies handed out by Instruments.
        /// </summary>
        private List<InstrumentEntry> instrumentEntries;
        /// <summary>
        /// Backing field for IsRunning: OnRun sets it to true and Stop sets it back to false.
        /// </summary>
        private bool isRunning;

        #region abstract methods

        /// <summary>
        /// Hooks the concrete provider implements. The public and internal wrappers below check
        /// arguments, log failures and rethrow, so a hook only needs to do the transport work.
        /// </summary>
        protected abstract void OnStop();

        protected abstract void OnConnect(InstrumentEntry entry);

        protected abstract void OnDisconnect(InstrumentEntry entry);

        protected abstract bool OnIsConnected(InstrumentEntry entry);

        /// <summary>
        /// The text forms read the command back into a DataCommand for providers that override the
        /// DataCommand forms instead; a provider overrides one pair or the other.
        /// </summary>
        protected virtual string OnSendReceive(InstrumentEntry entry, string data) => OnSendReceive(entry, XmlDocumentOperations.Load<DataCommand>(data));

        /// <summary>
        /// Like the text SendReceive above, this parses the text into a DataCommand and passes it
        /// to the DataCommand form.
        /// </summary>
        protected virtual void OnSend(InstrumentEntry entry, string data) => OnSend(entry, XmlDocumentOperations.Load<DataCommand>(data));

        /// <summary>
        /// The default throws NotSupportedException. A provider that overrides neither the text
        /// pair nor the DataCommand pair therefore fails on its first text send, and the calling
        /// wrapper logs and rethrows that exception.
        /// </summary>
        protected virtual string OnSendReceive(InstrumentEntry entry, DataCommand command) => throw new NotSupportedException();

        protected virtual void OnSend(InstrumentEntry entry, DataCommand command) => throw new NotSupportedException();

        /// <summary>
        /// Runs the synchronous DataCommand overload on the thread pool through Task.Run, so
        /// overriding the synchronous form is enough. Any exception comes out when the task is
        /// awaited.
        /// </summary>
        protected virtual Task<string> OnSendReceiveAsync(InstrumentEntry entry, DataCommand command) => Task.Run(() => OnSendReceive(entry, command));

        /// <summary>
        /// Same thread-pool wrapping for the binary command, reusing the abstract binary
        /// OnSendReceive.
        /// </summary>
        protected virtual Task<byte[]> OnSendReceiveAsync(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId) => Task.Run(() => OnSendReceive(entry, commandId, input, destinationId));

        protected abstract string OnReceive(InstrumentEntry entry);

        protected abstract byte[] OnSendReceive(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId);

        protected abstract void OnRegisterEventMessage(InstrumentEntry entry, uint eventId);

        protected abstract void OnUnregisterEventMessage(InstrumentEntry entry, uint eventId);

        #endregion
        /// <summary>
        /// Fixed at construction and never reassigned. Its string form is stamped on every
        /// InstrumentEntry built in OnInstrumentAdded(InstrumentInfo).
        /// </summary>
        private Guid providerId;

        #region properties

        protected ILorvenexLogger Logger
        {
            get;
            set;
        }

        #endregion

        #region c'tor
        protected InstrumentProvider(Guid providerId)
        {
            // The logger is created for GetType(), so log entries carry the concrete provider's
            // type, not this base class.
            Logger = LoggerManager.CreateLogger(this.GetType());
            this.instrumentEntries = new List<InstrumentEntry>();
            this.providerId = providerId;
            Logger.LogDebug("InstrumentProvider created '{0}'", this);
        }

        #endregion


        #region IInstrumentProvider

        public IEnumerable<InstrumentEntry> Instruments
        {
            get
            {
                lock (ThreadOperations.InstrumentLockProviderObject)
                {
                    // Returns a copy made under the lock. Callers can enumerate it while entries
                    // are added or removed, and ClearInstruments depends on this when it removes
                    // entries during its loop.
                    return instrumentEntries.ToList();
                }
            }
        }

        public Guid ProviderId
        {
            get
            {
                return providerId;
            }
        }

        /// <summary>
        /// Get state of instrument provider.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                return this.isRunning;
            }

            protected set
            {
                // Goes through SetProperty of the NotifyPropertyChanged base instead of writing
                // the field directly.
                this.SetProperty(value, ref this.isRunning, () => this.IsRunning);
            }
        }
        
        public void Stop()
        {
            Logger.LogInformation(string.Format("{0}: starting stop.", GetType()));
            // Order matters: the derived provider stops first, then each remaining entry is
            // removed, raising InstrumentRemoved, and only after that does IsRunning turn false.
            // If OnStop throws, the later steps do not run.
            OnStop();
            ClearInstruments();
            IsRunning = false;
            Logger.LogInformation(string.Format("{0}: stop successfully.", GetType()));
        }

        internal bool IsConnected(InstrumentEntry entry)
        {
            try
            {
                // The argument check sits inside the try, so a null entry is logged like any other
                // failure before the exception is rethrown.
                Guard.ThrowArgumentNullException(entry);
                return OnIsConnected(entry);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "instrument is connecting '{0}' failed", entry);
                throw;
            }
        }

        internal void Connect(InstrumentEntry entry)
        {

            try
            {
                Guard.ThrowArgumentNullException(entry);
                OnConnect(entry);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "instrument connecting '{0}' failed", entry);
                throw;
            }
        }

        internal void Disconnect(InstrumentEntry entry)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);
                OnDisconnect(entry);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "instrument disconnecting '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Sends data to the instrument and receives the answer.
        /// </summary>
        /// <param name="entry">Instrument entry.</param>
        /// <param name="input">Sending information.</param>
        /// <returns>Returns a reply from instrument.</returns>
        public string SendReceive(InstrumentEntry entry, string input)
        {
            // The public entry-based overloads pass true so the shared private overload writes its
            // debug line. The Instrument-based item methods pass false because they have already
            // logged their own.
            return SendReceive(entry, input, true);
        }

        /// <summary>
        /// Sends data to the instrument.
        /// </summary>
        /// <param name="entry">Instrument entry.</param>
        /// <param name="input">Sending information.</param>
        public void Send(InstrumentEntry entry, string input)
        {
            Send(entry, input, true);
        }

        /// <summary>
        /// Receives data from instrument.
        /// </summary>
        /// <param name="entry">Instrument entry.</param>
        public string Receive(InstrumentEntry entry)
        {
            return Receive(entry, true);
        }

        /// <summary>
        /// Sends data to the instrument and receives the answer.
        /// </summary>
        /// <param name="instrument">Instrument.</param>
        /// <param name="input">Sending information.</param>
        /// <returns>Returns a reply from instrument.</returns>
        public string SendReceive(Instrument instrument, string input)
        {

            // The Instrument-based text forms call the hooks directly rather than the private
            // overloads, so their debug and error messages name the Instrument, not the entry.
            try
            {
                Guard.ThrowArgumentNullException(instrument);
                Guard.ThrowArgumentNullException(instrument.InstrumentEntry);
                Guard.ThrowArgumentNullException(input);

                Logger.LogDebug("instrument send/receive item to '{0}'", instrument);

                // With the default hooks this text is parsed as a DataCommand and handed to the
                // DataCommand overload.
                return OnSendReceive(instrument.InstrumentEntry, input);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "send/receive to/from '{0}' failed", instrument);
                throw;
            }
        }

        /// <summary>
        /// Sends data to the instrument.
        /// </summary>
        /// <param name="instrument">Instrument.</param>
        /// <param name="input">Sending information.</param>
        public void Send(Instrument instrument, string input)
        {
            try
            {
                Guard.ThrowArgumentNullException(instrument);
                Guard.ThrowArgumentNullException(instrument.InstrumentEntry);
                Guard.ThrowArgumentNullException(input);

                Logger.LogDebug("instrument send item to '{0}'", instrument);

                OnSend(instrument.InstrumentEntry, input);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "send  to'{0}' failed", instrument);
                throw;
            }
        }

        /// <summary>
        /// Receives data from instrument.
        /// </summary>
        /// <param name="instrument">Instrument.</param>
        public string Receive(Instrument instrument)
        {
            try
            {
                Guard.ThrowArgumentNullException(instrument);
                Guard.ThrowArgumentNullException(instrument.InstrumentEntry);

                Logger.LogDebug("instrument receive item from '{0}'", instrument);

                return OnReceive(instrument.InstrumentEntry);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "receive from '{0}' failed", instrument);
                throw;
            }
        }

        /// <summary>
        /// Sends object to the instrument and received object
        /// from instrument.
        /// </summary>
        /// <typeparam name="T">Type of received object.</typeparam>
        /// <param name="instrument">Instrument</param>
        /// <param name="item">Sending object.</param>
        /// <returns>Object from instrument.</returns>
        public T SendReceiveItem<T>(
            Instrument instrument,
            object item)
        {
            try
            {
                Guard.ThrowArgumentNullException(instrument);
                Guard.ThrowArgumentNullException(instrument.InstrumentEntry);
                Guard.ThrowArgumentNullException(item);

                Logger.LogDebug("send/receive item '{0}' to '{1}'", item, instrument);

                // The item is serialized to an XML text document for this instrument, and that
                // text is then sent through the ordinary text path.
                var sendDocument = XmlDocumentOperations.ToXml(item, instrument, true);

                // Logging is off for the inner call because this method has already logged. The
                // reply text is deserialized into T.
                return XmlDocumentOperations.Load<T>(SendReceive(instrument.InstrumentEntry, sendDocument, false));
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "send/receive item '{0}' to '{1}' failed", item, instrument);
                throw;
            }
        }


        /// <summary>
        /// Sends object to the instrument.
        /// </summary>
        /// <typeparam name="T">Type of sending object.</typeparam>
        /// <param name="instrument">Instrument</param>
        /// <param name="item">Sending object.</param>
        public void SendItem<T>(Instrument instrument, object item)
        {
            try
            {
                Guard.ThrowArgumentNullException(instrument);
                Guard.ThrowArgumentNullException(instrument.InstrumentEntry);
                Guard.ThrowArgumentNullException(item);

                Logger.LogDebug("send item '{0}' to '{1}'", item, instrument);

                var sendDocument = XmlDocumentOperations.ToXml(item, instrument, true);
                Send(instrument.InstrumentEntry, sendDocument, false);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "send item '{0}' to '{1}' failed", item, instrument);
                throw;
            }
        }

        /// <summary>
        /// Receives object from instrument.
        /// </summary>
        /// <typeparam name="T">Type of received object.</typeparam>
        /// <param name="instrument">Instrument</param>
        /// <returns>Object from instrument.</returns>
        public T ReceiveItem<T>(Instrument instrument)
        {

            try
            {
                Guard.ThrowArgumentNullException(instrument);
                Guard.ThrowArgumentNullException(instrument.InstrumentEntry);

                // The received text is parsed with XDocument.Parse before Load<T>. An empty or
                // malformed reply makes Parse throw XmlException, which the catch logs and
                // rethrows.
                var item = XmlDocumentOperations.Load<T>(
                    System.Xml.Linq.XDocument.Parse(Receive(instrument.InstrumentEntry, false)));

                Logger.LogDebug("receive item '{0}' from '{1}'", item, instrument);
                return item;
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "receive item from '{1}' failed", instrument);
                throw;
            }
        }


        /// <summary>
        /// Sends binary command to instrument.
        /// </summary>
        /// <param name="entry">Instrument entry.</param>
        /// <param name="commandId">Command id</param>
        /// <param name="input">Input parameter.</param>
        /// <param name="destinationId">Destination id.</param>
        /// <returns>Command output data.</returns>
        public byte[] SendReceive(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId)
        {
            return SendReceive(entry, commandId, input, destinationId, true);
        }

        /// <summary>
        /// Sends binary command to instrument.
        /// </summary>
        /// <param name="instrument">Instrument.</param>
        /// <param name="commandId">Command id</param>
        /// <param name="input">Input parameter.</param>
        /// <returns>Command output data.</returns>
        public byte[] SendReceive(Instrument instrument, uint commandId, byte[] input)
        {
            // This overload has no try block: a failed argument check here reaches the caller
            // unlogged, while failures inside the private binary overload are logged there.
            Guard.ThrowArgumentNullException(instrument);
            Guard.ThrowArgumentNullException(instrument.InstrumentEntry);
            Guard.ThrowArgumentNullException(instrument.CurrentBoard);

            Logger.LogDebug("remote send/receive binary command {{CommandId={1}}} to '{0}'", instrument, commandId);

            // The destination is the current board's Id cast to uint; for example, board Id 3
            // gives destinationId 3. In an unchecked context a negative Id would wrap, so -1
            // becomes 4294967295.
            return SendReceive(instrument.InstrumentEntry, commandId, input, (uint)instrument.CurrentBoard.Id, false);
        }

        /// <summary>
        /// The private text and binary overloads are shared by the public entry-based and
        /// item-based methods. withLogging only switches the debug line; failures are always
        /// logged.
        /// </summary>
        private String Receive(InstrumentEntry entry, bool withLogging)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);

                if (withLogging)
                {
                    Logger.LogDebug("receive from '{0}'", entry);
                }

                return OnReceive(entry);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "receive '{0}' failed", entry);
                throw;
            }
        }

        private string SendReceive(InstrumentEntry entry, string input, bool withLogging)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);
                Guard.ThrowArgumentNullException(input);

                if (withLogging)
                {
                    Logger.LogDebug("instrument send/receive item to '{0}'", entry);
                }

                return OnSendReceive(entry, input);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "send/receive '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Send data to instrument.
        /// </summary>
        /// <param name="entry">Instrument entry.</param>
        /// <param name="input">Sending information.</param>
        private void Send(InstrumentEntry entry, string input, bool withLogging)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);
                Guard.ThrowArgumentNullException(input);

                if (withLogging)
                {
                    Logger.LogDebug("send to '{0}'", entry);
                }

                OnSend(entry, input);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "send '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Only the entry is checked here, so a null input array is passed to OnSendReceive as it
        /// is.
        /// </summary>
        private byte[] SendReceive(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId, bool withLogging)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);

                if (withLogging)
                {
                    Logger.LogDebug("remote send/receive binary command {{CommandId={1};DestinationId={2}}} to '{0}'", entry, commandId, destinationId);
                }

                return OnSendReceive(entry, commandId, input, destinationId);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "remote send/receive binary command {{CommandId={1};DestinationId={2}}} to '{0}' failed",
                    entry, commandId, destinationId);
                throw;
            }
        }

        /// <summary>
        /// Registers event callback for instrument.
        /// </summary>
        /// <param name="instrumentEntry">Instrument entry.</param>
        /// <param name="eventId">Event Id.</param>
        public void RegisterEventMessage(InstrumentEntry instrumentEntry, uint eventId)
        {
            try
            {
                Guard.ThrowArgumentNullException(instrumentEntry);
                // The hook runs before the debug line, so the registration is logged only when the
                // hook returns without throwing.
                OnRegisterEventMessage(instrumentEntry, eventId);
                // Masking with 0x7FFFFFFF clears the top bit and keeps the low 31 bits for the
                // log. For example, eventId 0x80000012 gives commandId 0x12, while 0x12 stays
                // 0x12.
                var commandId = eventId & 0x7FFFFFFFu;
                Logger.LogDebug("register event message {{EventId={0}; CommandId:{1}}} for '{2}'", eventId, commandId, instrumentEntry);
            }
            catch (Exception exception)
            {
                // Computed again because the try block's local is not in scope inside the catch.
                var commandId = eventId & 0x7FFFFFFFu;
                Logger.LogError(exception, "register event message {{EventId={0}; CommandId:{1}}} for '{2}'", eventId, commandId, instrumentEntry);
                throw;
            }
        }

        /// <summary>
        /// Unregisters event callback for instrument.
        /// </summary>
        /// <param name="instrumentEntry">Instrument entry.</param>
        /// <param name="eventId">Event id.</param>
        public void UnregisterEventMessage(InstrumentEntry instrumentEntry, uint eventId)
        {
            try
            {
                Guard.ThrowArgumentNullException(instrumentEntry);
                OnUnregisterEventMessage(instrumentEntry, eventId);
                var commandId = eventId & 0x7FFFFFFFu;
                // A successful unregistration is logged at Information level, while a registration
                // is logged at Debug.
                Logger.LogInformation("unregister event message {{EventId={0}; CommandId:{1}}} for '{2}'", eventId, commandId, instrumentEntry);
            }
            catch (Exception exception)
            {
                var commandId = eventId & 0x7FFFFFFFu;
                Logger.LogError(exception, "unregister event message {{EventId={0}; CommandId:{1}}} failed for '{2}'", eventId, commandId, instrumentEntry);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Event occurs if an instrument is added.
        /// </summary>
        public event System.EventHandler<InstrumentEntryEventArgs> InstrumentAdded;

        /// <summary>
        /// Event occurs if an instrument is removed.
        /// </summary>
        public event System.EventHandler<InstrumentEntryEventArgs> InstrumentRemoved;

        /// <summary>
        /// Event occurs if instrument has new events.
        /// </summary>
        public event System.EventHandler<InstrumentEventParameterEventArgs> InstrumentEvent;

        /// <summary>
        /// Handles starting provider.
        /// Sets start property state.
        /// </summary>
        protected virtual void OnRun()
        {
            // Setting IsRunning is what lets Dispose call Stop later. A derived override that does
            // not call this base method leaves the provider marked as stopped.
            this.IsRunning = true;
        }

        /// <summary>
        /// Handles adding new instrument.
        /// Inherited class should set InstrumentEntry properties.
        /// </summary>
        /// <param name="info"></param>
        protected virtual void OnInstrumentAdded(InstrumentInfo info)
        {
            try
            {
                Guard.ThrowArgumentNullException(info);

                // The new entry carries this provider's id as a string, which ties it to the
                // provider that created it.
                var entry = new InstrumentEntry(info, this.ProviderId.ToString());
                // The registry's names, which the trace page shows for the entry.
                entry.FamilyName = Hardware.FamilyTypes.GetFamily(info)?.Name;
                entry.SubfamilyName = Hardware.FamilyTypes.GetSubfamily(info)?.Name;

                // Passes the entry to the entry overload, which adds it to the list and raises
                // InstrumentAdded. A derived class can override that overload to extend both
                // steps.
                OnInstrumentAdded(entry);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "instrument adding '{0}' failed", info);
                throw;
            }
        }

        /// <summary>
        /// Handles removing instrument from list of instruments.
        /// </summary>
        /// <param name="info"></param>
        protected virtual void OnInstrumentRemoved(InstrumentInfo info)
        {
            try
            {
                Guard.ThrowArgumentNullException(info);

                // Entries are matched by InstrumentInfo.Identifier, not by reference, and
                // FindEntry returns the first match.
                var entry = FindEntry(
                  (i) => i.InstrumentInfo.Identifier == info.Identifier
                  );

                if (entry == null)
                {
                    // Removing an identifier that is not tracked raises InvalidOperationException.
                    // The catch below logs it and rethrows it to the derived caller.
                    throw new InvalidOperationException("Sync error.");
                }

                OnInstrumentRemoved(entry);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "instrument removing '{0}' failed", info);
                throw;
            }
        }

        /// <summary>
        /// Handles fired event, event will forwared to all listener of current provider.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="parameter"></param>
        protected virtual void OnInstrumentEvent(InstrumentInfo info, InstrumentEventParameter parameter)
        {
            try
            {
                Guard.ThrowArgumentNullException(info);
                Guard.ThrowArgumentNullException(parameter);

                // Events are routed to the tracked entry with the same identifier. An event for an
                // unknown instrument throws, just as a removal does.
                var entry = FindEntry(
                 (i) => i.InstrumentInfo.Identifier == info.Identifier
               );
                if (entry == null)
                {
                    throw new InvalidOperationException("Sync error.");
                }

                OnInstrumentEvent(entry, parameter);
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "event '{0}' for '{1}' failed", parameter, info);
                throw;
            }
        }

        /// <summary>
        /// Handles adding new instrument.
        /// Inherited class has to set InstrumentEntry properties.
        /// </summary>
        /// <param name="entry"></param>
        protected virtual void OnInstrumentAdded(InstrumentEntry entry)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);

                Logger.LogInformation("instrument added '{0}'", entry);
                // Only the list change holds the lock. InstrumentAdded is raised after the lock is
                // released, so handlers run without it.
                lock (ThreadOperations.InstrumentLockProviderObject)
                {
                    this.instrumentEntries.Add(entry);
                }

                // If a handler throws, the entry stays in the list, and the exception is logged
                // and rethrown.
                InstrumentAdded?.Invoke(this, new InstrumentEntryEventArgs(entry));
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "instrument adding '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Handles removing instrument from list of instruments.
        /// </summary>
        protected virtual void OnInstrumentRemoved(InstrumentEntry entry)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);

                Logger.LogInformation("instrument removed '{0}'", entry);
                lock (ThreadOperations.InstrumentLockProviderObject)
                {
                    // List.Remove returns false and leaves the list unchanged when the entry is
                    // not present. InstrumentRemoved is raised either way.
                    this.instrumentEntries.Remove(entry);
                }

                InstrumentRemoved?.Invoke(this, new InstrumentEntryEventArgs(entry));
            }
            catch (Exception exception)
            {
                Logger.LogError(exception, "instrument removing '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Handles occurred event.
        /// </summary>
        protected virtual void OnInstrumentEvent(InstrumentEntry entry, InstrumentEventParameter parameter)
        {

            try
            {
                Guard.ThrowArgumentNullException(entry);
                Guard.ThrowArgumentNullException(parameter);

                var eventArgs = new InstrumentEventParameterEventArgs(entry, parameter);

                Logger.LogDebug("event '{0}'", eventArgs);
                // Handlers run synchronously on the thread that reported the event, and an
                // exception from any handler is logged and rethrown here.
                InstrumentEvent?.Invoke(this, new InstrumentEventParameterEventArgs(entry, parameter));
            }
            catch (Exception exception)
            {
                var eventArgs = new InstrumentEventParameterEventArgs(entry, parameter);
                Logger.LogError(exception, "event '{0}' failed", eventArgs);
                throw;
            }
        }

        public virtual void Dispose()
        {
            // Stop runs only while IsRunning is true, so disposing twice, or disposing after Stop,
            // does not call OnStop again.
            if (IsRunning)
            {
                Stop();
            }
        }

        /// <summary>
        /// Removes all instrument from instrument list.
        /// </summary>
        private void ClearInstruments()
        {
            // Instruments returns a copy, so OnInstrumentRemoved can remove each entry from the
            // real list while this loop continues.
            foreach (var entry in this.Instruments)
            {
                OnInstrumentRemoved(entry);
            }
        }

        private InstrumentEntry FindEntry(Func<InstrumentEntry, bool> predicate)
        {
            Guard.ThrowArgumentNullException(predicate);

            lock (ThreadOperations.InstrumentLockProviderObject)
            {
                // The predicate is evaluated while the lock is held, so it should not block or
                // call back into code that waits on another thread holding the same lock.
                return this.instrumentEntries.FirstOrDefault(predicate);
            }
        }
    }
}
