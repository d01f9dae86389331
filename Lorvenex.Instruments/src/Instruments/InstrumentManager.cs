using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Instruments
{
    using Lorvenex.Data;
    using Lorvenex.Data.Communication;
    using Lorvenex.Instruments.COM;
    using Lorvenex.Instruments.InstrumentCommands;
    using Lorvenex.Internal;
    using Lorvenex.Logging;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// The <see cref="InstrumentManager"/> can be used to manage instruments and instrument providers.
    /// </summary>
    [ComVisible(true), Guid("B786C004-F07A-4E5B-AB19-E7711C1F9D7B"),
        ClassInterface(ClassInterfaceType.None), ProgId("Lorvenex.Instruments.InstrumentManager")]
    public class InstrumentManager : NotifyPropertyChanged, IInstrumentManager, IDisposable
    {
        /// <summary>
        /// A list of instrument entries. <see cref="InstrumentEntry"/>.
        /// </summary>
        private List<InstrumentEntry> instrumentEntryCollection;

        /// <summary>
        /// A list of instrument providers. <see cref="InstrumentProvider"/>
        /// </summary>
        private List<InstrumentProvider> instrumentProviderCollection;

        /// <summary>
        /// A list of instruments. <see cref="Instrument"/>
        /// </summary>
        private List<Instrument> instrumentCollection;

        /// <summary>
        /// The logger for this class.
        /// </summary>
        protected ILorvenexLogger Logger { get; set; }

        /// <summary>
        /// Occurs when a provider instrument entry was added.
        /// </summary>
        public event InstrumentEntryEventHandler InstrumentEntryAdded;

        /// <summary>
        /// Occurs when a provider instrument entry was removed.
        /// </summary>
        public event InstrumentEntryEventHandler InstrumentEntryRemoved;

        /// <summary>
        /// Occurs on an instrument event raised from a provider.
        /// </summary>
        public event InstrumentEventParameterEventHandler InstrumentEvent;

        /// <summary>
        /// Occurs when an instrument entry was connected.
        /// </summary>
        public event InstrumentEntryEventHandler InstrumentConnected;

        /// <summary>
        /// Occurs when an instrument entry was disconnected.
        /// </summary>
        public event InstrumentEntryEventHandler InstrumentDisconnected;

        /// <summary>
        /// Occurs when an instrument was registered.
        /// </summary>
        public event InstrumentEventHandler InstrumentAdded;

        /// <summary>
        /// Occurs when an instrument was unregistered.
        /// </summary>
        public event InstrumentEventHandler InstrumentRemoved;

        /// <summary>
        /// Occurs when a registered instrument became available again.
        /// </summary>
        public event InstrumentEventHandler InstrumentAvailable;

        /// <summary>
        /// Occurs when a registered instrument became unavailable.
        /// </summary>
        public event InstrumentEventHandler InstrumentUnavailable;

        /// <summary>
        /// Occurs when an instrument provider was registered.
        /// </summary>
        public event InstrumentProviderEventHandler InstrumentProviderAdded;

        /// <summary>
        /// Occurs when an instrument provider was unregistered.
        /// </summary>
        public event InstrumentProviderEventHandler InstrumentProviderRemoved;

        /// <summary>
        /// Occurs when an instrument command is executed.
        /// </summary>
        public event InstrumentCommandEventHandler InstrumentCommandExecute;

        /// <summary>
        /// Creates a new instance of the <see cref="InstrumentManager"/>-class.
        /// </summary>
        public InstrumentManager()
        {
            Logger = LoggerManager.CreateLogger(GetType());
            instrumentEntryCollection = new List<InstrumentEntry>();
            instrumentProviderCollection = new List<InstrumentProvider>();
            instrumentCollection = new List<Instrument>();
            Logger.LogDebug("InstrumentManager created: '{0}'", this);
        }

        /// <summary>
        /// Gets all registered and thread safe <see cref="InstrumentProvider"/>.
        /// </summary>
        public IEnumerable<InstrumentProvider> InstrumentProvider
        {
            get
            {
                lock (ThreadOperations.InstrumentLockManagerObject)
                {
                    // Returns a snapshot taken under the lock, so callers may enumerate it while
                    // providers are registered or removed on other threads.
                    return instrumentProviderCollection.ToList();
                }
            }
        }

        /// <summary>
        /// Gets all registered available instrument entries from all registered and thread safe provider.
        /// </summary>
        public IEnumerable<InstrumentEntry> InstrumentEntries
        {
            get
            {
                lock (ThreadOperations.InstrumentLockManagerObject)
                {
                    // Snapshot copy; the list can change after return as providers add or remove
                    // entries, so a later lookup may no longer find an entry seen here.
                    return instrumentEntryCollection.ToList();
                }
            }
        }

        /// <summary>
        /// Gets all registered and thread safe <see cref="Instrument"/>.
        /// </summary>
        public IEnumerable<Instrument> Instruments
        {
            get
            {
                lock (ThreadOperations.InstrumentLockManagerObject)
                {
                    // Snapshot copy; instruments registered or unregistered afterwards are not
                    // reflected in the returned list.
                    return instrumentCollection.ToList();
                }
            }
        }

        /// <summary>
        /// Registers the specified thread safe <see cref="InstrumentProvider"/> for instruments.
        /// </summary>
        /// <param name="provider">The <see cref="InstrumentProvider"/> to register.</param>
        public void RegisterProvider(InstrumentProvider provider)
        {
            try
            {
                lock (ThreadOperations.InstrumentLockManagerObject)
                {
                    // The null check runs inside the lock and the try, so a null provider is also
                    // logged before it is rethrown.
                    Guard.ThrowArgumentNullException(provider);
                    // Rejects a provider that is already registered; a second registration would
                    // duplicate its entries and subscribe the handlers twice, so every event would
                    // be raised twice.
                    if (instrumentProviderCollection.Contains(provider))
                    {
                        throw new ArgumentException("Provider already registered.");
                    }

                    Logger.LogInformation("register provider '{0}'", provider);

                    instrumentProviderCollection.Add(provider);
                    // Entries the provider already knows are taken over at once; later arrivals
                    // come only through the InstrumentAdded handler subscribed below.
                    instrumentEntryCollection.AddRange(provider.Instruments);

                    provider.InstrumentAdded += OnProviderInstrumentAdded;
                    provider.InstrumentRemoved += OnProviderInstrumentRemoved;
                    provider.InstrumentEvent += OnProviderInstrumentEvent;
                    // Raised while the shared lock is still held, so a handler that blocks delays
                    // every other locked operation on the manager.
                    InstrumentProviderAdded?.Invoke(this, new InstrumentProviderEventArgs(provider));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "register provider '{0}' failed", provider);
                throw;
            }
        }

        /// <summary>
        /// Unregisters a prior registered thread safe <see cref="InstrumentProvider"/>; throws <see cref="ArgumentOutOfRangeException"/> if instrument provider is not registered.
        /// </summary>
        /// <param name="provider">The <see cref="InstrumentProvider"/> to unregister.</param>
        public void UnregisterProvider(InstrumentProvider provider)
        {
            try
            {
                lock (ThreadOperations.InstrumentLockManagerObject)
                {
                    Guard.ThrowArgumentNullException(provider);
                    // Unlike the duplicate check in RegisterProvider, an unknown provider raises
                    // ArgumentOutOfRangeException rather than ArgumentException.
                    if (!instrumentProviderCollection.Contains(provider))
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    Logger.LogInformation("unregister provider '{0}'", provider);

                    // Handlers are removed before the entries are dropped, so no add or remove
                    // event from this provider can re-insert an entry while it is being cleaned
                    // up.
                    provider.InstrumentAdded -= OnProviderInstrumentAdded;
                    provider.InstrumentRemoved -= OnProviderInstrumentRemoved;
                    provider.InstrumentEvent -= OnProviderInstrumentEvent;
                    instrumentProviderCollection.Remove(provider);

                    // Only entries the provider still lists are removed; entries it dropped
                    // without raising InstrumentRemoved stay in the entry list.
                    foreach (var entry in provider.Instruments)
                    {
                        if (instrumentEntryCollection.Contains(entry))
                        {
                            instrumentEntryCollection.Remove(entry);
                        }
                    }

                    InstrumentProviderRemoved?.Invoke(this, new InstrumentProviderEventArgs(provider));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "unregister provider '{0}' failed", provider);
                throw;
            }
        }

        /// <summary>
        /// Runs a thread safe action.
        /// </summary>
        /// <param name="predicate">The <see cref="Action"/> to run.</param>
        public void RunActionWithLock(Action predicate)
        {
            // The action runs under the same lock as the collection accessors, so it sees a
            // consistent state; calling back into locked members on the same thread is allowed
            // because Monitor locks are re-entrant.
            lock (ThreadOperations.InstrumentLockManagerObject)
            {
                if (predicate == null)
                {
                    return;
                }

                predicate();
            }
        }

        /// <summary>
        /// Registers the specified <see cref="Instrument"/>.
        /// This method is internal called from the auto loading instrument properties, like CurrentSensor, PowerSensor, etc (OnPropertyChanged event).
        /// </summary>
        /// <param name="instrument">The <see cref="Instrument"/> to register.</param>
        /// <returns>true if instrument was successfully added; false if instrument is not available at the moment.</returns>
        internal bool RegisterInstrument(Instrument instrument)
        {
            try
            {
                // Like the provider methods, the list change runs under the shared lock.
                var handled = true;
                Guard.ThrowArgumentNullException(instrument);
                Logger.LogInformation("register instrument '{0}'", instrument);
                lock (ThreadOperations.InstrumentLockManagerObject)
                {
                    // A duplicate registration throws, and the exception is logged and rethrown by the
                    // catch below.
                    if (instrumentCollection.Contains(instrument))
                    {
                        throw new ArgumentException("Instrument already registered.");
                    }

                    // An instrument whose entry no provider currently lists is not stored, and false
                    // is returned instead of an exception.
                    if (GetResponsibleProvider(instrument.InstrumentEntry) == null)
                    {
                        handled = false;
                    }

                    if (handled)
                    {
                        instrumentCollection.Add(instrument);
                    }
                }

                if (handled)
                {
                    InstrumentAdded?.Invoke(this, new InstrumentEventArgs(instrument));
                }

                return handled;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "register instruments '{0}' failed", instrument);
                throw;
            }
        }

        /// <summary>
        /// Unregisters the specified <see cref="Instrument"/>; throws <see cref="ArgumentOutOfRangeException"/> if instrument is not registered.
        /// This method is internal called from instrument destructor.
        /// </summary>
        /// <param name="instrument">The <see cref="Instrument"/> to unregister.</param>
        internal void UnregisterInstrument(Instrument instrument)
        {
            try
            {
                Guard.ThrowArgumentNullException(instrument);
                Logger.LogInformation("unregister instrument '{0}'", instrument);
                // Unregistering an instrument that is not registered does nothing, and
                // InstrumentRemoved is raised only for an actual removal.
                bool removed;
                lock (ThreadOperations.InstrumentLockManagerObject)
                {
                    removed = instrumentCollection.Remove(instrument);
                }

                if (removed)
                {
                    InstrumentRemoved?.Invoke(this, new InstrumentEventArgs(instrument));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "unregister instruments '{0}' failed", instrument);
                throw;
            }
        }

        /// <summary>
        /// Connects the specified instrument entry; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> to connect.</param>
        internal void ConnectInstrument(InstrumentEntry entry)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);
                Logger.LogInformation("connect instrument entry '{0}'", entry);
                // Passing true makes the lookup throw ArgumentException when no provider lists the
                // entry.
                var provider = GetResponsibleProvider(entry, true);
                // Connecting an entry that is already connected does nothing and raises no event.
                if (!provider.IsConnected(entry))
                {
                    provider.Connect(entry);
                    InstrumentConnected?.Invoke(this, new InstrumentEntryEventArgs(entry));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "connect instrument entry '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Disconnects the specified instrument entry; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> to disconnect.</param>
        /// <param name="onlyLastInstrument">
        /// If true disconnects only if there existed only one instrument for given <see cref="InstrumentEntry"/>;
        /// if false always disconnects for given <see cref="InstrumentEntry"/> (do not care how many instruments exist).
        /// </param>
        internal void DisconnectInstrument(InstrumentEntry entry, bool onlyLastInstrument)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);
                Logger.LogInformation("disconnect instrument entry '{0}'", entry);
                var provider = GetResponsibleProvider(entry, true);
                if (provider.IsConnected(entry))
                {
                    // GetInstruments counts registered instruments that share this entry; with
                    // more than one, the connection is kept for the others.
                    if (onlyLastInstrument && GetInstruments(entry).Count > 1)
                    {
                        Logger.LogInformation("disconnect for '{0}' required: rejected since other instruments are available", entry);
                        return;
                    }

                    provider.Disconnect(entry);
                    InstrumentDisconnected?.Invoke(this, new InstrumentEntryEventArgs(entry));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "disconnect instrument entry '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Determines whether the specified instrument entry is connected; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> to check.</param>
        /// <returns>true if instrument entry is connected; false otherwise.</returns>
        internal bool IsInstrumentConnected(InstrumentEntry entry)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);
                // An entry with no responsible provider throws rather than returning false.
                return GetResponsibleProvider(entry, true).IsConnected(entry);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "is instrument connected with entry '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Registers the specified event message for spontaneous events; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/>.</param>
        /// <param name="eventMessage">The spontaneous event message to register.</param>
        internal void RegisterEventMessage(InstrumentEntry entry, uint eventMessage)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);
                Logger.LogInformation("register event message for '{0}'", entry);
                GetResponsibleProvider(entry, true).RegisterEventMessage(entry, eventMessage);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "register event message for '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Unregisters the specified event message for spontaneous events; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/>.</param>
        /// <param name="eventMessage">The spontaneous event message to unregister.</param>
        internal void UnregisterEventMessage(InstrumentEntry entry, uint eventMessage)
        {
            try
            {
                Guard.ThrowArgumentNullException(entry);
                Logger.LogInformation("unregister event message for '{0}'", entry);
                GetResponsibleProvider(entry, true).UnregisterEventMessage(entry, eventMessage);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "unregister event message for '{0}' failed", entry);
                throw;
            }
        }

        /// <summary>
        /// Sends a string message to a given instrument by the provided instrument entry and returns back the received response.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> for communication.</param>
        /// <param name="input">The input string to send.</param>
        /// <returns>The received response string or <see cref="string.Empty"/>.</returns>
        /// <exception cref="InstrumentException">
        /// Thrown if an error occurred.
        /// </exception>
        public string SendReceive(InstrumentEntry entry, string input)
        {
            // These public communication methods neither log nor wrap failures; exceptions from
            // the provider reach the caller unchanged.
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(input);
            return GetResponsibleProvider(entry, true).SendReceive(entry, input);
        }

        /// <summary>
        /// Sends a string message to a given instrument by the provided instrument entry; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> for communication.</param>
        /// <param name="input">The input string to send.</param>
        public void Send(InstrumentEntry entry, string input)
        {
            Guard.ThrowArgumentNullException(entry);
            Guard.ThrowArgumentNullException(input);
            GetResponsibleProvider(entry, true).Send(entry, input);
        }

        /// <summary>
        /// Sends a string message to a given instrument by the provided instrument; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="instrument">The <see cref="Instrument"/> for communication.</param>
        /// <param name="input">The input string to send.</param>
        public void Send(Instrument instrument, string input)
        {
            Guard.ThrowArgumentNullException(instrument);
            Guard.ThrowArgumentNullException(input);
            GetResponsibleProvider(instrument, true).Send(instrument, input);
        }

        /// <summary>
        /// Receives a response string from a given instrument by the provided instrument entry; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> for communication.</param>
        /// <returns>The received response string or <see cref="string.Empty"/> if no response was retrieved.</returns>
        public string Receive(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            return GetResponsibleProvider(entry, true).Receive(entry);
        }

        /// <summary>
        /// Receives a response string from a given instrument; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="instrument">The <see cref="Instrument"/> for communication.</param>
        /// <returns>The received response string or <see cref="string.Empty"/> if no response was retrieved.</returns>
        public string Receive(Instrument instrument)
        {
            Guard.ThrowArgumentNullException(instrument);
            return GetResponsibleProvider(instrument, true).Receive(instrument);
        }

        /// <summary>
        /// Sends a string message to a given instrument and returns back the received response; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="instrument">The <see cref="Instrument"/> for communication.</param>
        /// <param name="input">The input string to send.</param>
        /// <returns>The received response string or <see cref="string.Empty"/>.</returns>
        public string SendReceive(Instrument instrument, string input)
        {
            Guard.ThrowArgumentNullException(instrument);
            Guard.ThrowArgumentNullException(input);
            return GetResponsibleProvider(instrument, true).SendReceive(instrument, input);
        }

        /// <summary>
        /// Sends a complex type to a given instrument and receives back a complex type as output; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <typeparam name="T">The expected complex return type.</typeparam>
        /// <param name="instrument">The <see cref="Instrument"/> for communication.</param>
        /// <param name="item">The input complex type to send.</param>
        /// <returns>A complex type as the expected return type.</returns>
        /// <exception cref="InstrumentException">
        /// Thrown if an error occurred.
        /// </exception>
        public T SendReceiveItem<T>(Instrument instrument, object item)
        {
            Guard.ThrowArgumentNullException(instrument);
            Guard.ThrowArgumentNullException(item);
            return GetResponsibleProvider(instrument, true).SendReceiveItem<T>(instrument, item);
        }

        /// <summary>
        /// Sends a complex type to a given instrument; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <typeparam name="T">The expected complex return type.</typeparam>
        /// <param name="instrument">The <see cref="Instrument"/> for communication.</param>
        /// <param name="item">The input complex type to send.</param>
        public void SendItem<T>(Instrument instrument, object item)
        {
            Guard.ThrowArgumentNullException(instrument);
            Guard.ThrowArgumentNullException(item);
            GetResponsibleProvider(instrument, true).SendItem<T>(instrument, item);
        }

        /// <summary>
        /// Receives a complex type from a given instrument; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <typeparam name="T">The expected complex return type.</typeparam>
        /// <param name="instrument">The <see cref="Instrument"/> for communication.</param>
        /// <returns>A complex type as the expected return type.</returns>
        /// <exception cref="InstrumentException">
        /// Thrown if an error occurred.
        /// </exception>
        public T ReceiveItem<T>(Instrument instrument)
        {
            Guard.ThrowArgumentNullException(instrument);
            return GetResponsibleProvider(instrument, true).ReceiveItem<T>(instrument);
        }

        /// <summary>
        /// Sends a binary message to a given instrument and receives back a binary response; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="instrument">The <see cref="Instrument"/> for communication.</param>
        /// <param name="commandId">The command code of the message to be sent.</param>
        /// <param name="input">The input byte array to send.</param>
        /// <returns>The retrieved response as a byte array.</returns>
        public byte[] SendReceive(Instrument instrument, uint commandId, byte[] input)
        {
            // The byte array is passed on without a null check; how null input is handled is left
            // to the provider.
            Guard.ThrowArgumentNullException(instrument);
            return GetResponsibleProvider(instrument, true).SendReceive(instrument, commandId, input);
        }

        /// <summary>
        /// Sends a binary message to a given instrument and receives back a binary response; throws <see cref="ArgumentException"/> if no responsible provider found.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> for communication.</param>
        /// <param name="commandId">The command code of the message to be sent.</param>
        /// <param name="input">The input byte array to send.</param>
        /// <param name="destinationId">The instrument specific destination id.</param>
        /// <returns>The retrieved response as a byte array.</returns>
        public byte[] SendReceive(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId)
        {
            Guard.ThrowArgumentNullException(entry);
            return GetResponsibleProvider(entry, true).SendReceive(entry, commandId, input, destinationId);
        }

        /// <summary>
        /// Gets the responsible <see cref="InstrumentProvider"/> for the specified <see cref="InstrumentEntry"/>; if no responsible provider found null is returned.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> to get the responsible provider.</param>
        /// <returns>Returns the responsible <see cref="InstrumentProvider"/> for the specified <see cref="InstrumentEntry"/>; if no responsible provider found null is returned.</returns>
        internal InstrumentProvider GetResponsibleProvider(InstrumentEntry entry)
        {
            // The non-throwing variant returns null; callers must check for it, as
            // RegisterInstrument does.
            return GetResponsibleProvider(entry, false);
        }

        /// <summary>
        /// Gets the responsible <see cref="InstrumentProvider"/> for the specified <see cref="InstrumentEntry"/>; throws an exception if no responsible provider found.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> to get the responsible provider.</param>
        /// <param name="throwException">Throw exception if no responsible provider found.</param>
        /// <returns>Returns the responsible <see cref="InstrumentProvider"/> for the specified <see cref="InstrumentEntry"/>.</returns>
        internal InstrumentProvider GetResponsibleProvider(InstrumentEntry entry, bool throwException)
        {
            Guard.ThrowArgumentNullException(entry);
            // Goes through the snapshot property, so providers are searched without holding the
            // lock; the first provider listing an equal entry wins.
            foreach (var provider in InstrumentProvider)
            {
                // Matching uses CompareOperations.Equal, not reference equality, so an equivalent
                // entry from the provider also matches.
                if (provider.Instruments.FirstOrDefault(i => CompareOperations.Equal(i, entry)) != null)
                {
                    return provider;
                }
            }

            if (throwException)
            {
                throw new ArgumentException(ExceptionMessages.NoResponsibleProviderFound);
            }

            return null;
        }

        /// <summary>
        /// Gets the responsible <see cref="InstrumentProvider"/> for the specified <see cref="Instrument"/>; if no responsible provider found null is returned.
        /// </summary>
        /// <param name="instrument">The <see cref="Instrument"/> to get the responsible provider.</param>
        /// <returns>Returns the responsible <see cref="InstrumentProvider"/> for the specified <see cref="Instrument"/>; if no responsible provider found null is returned.</returns>
        internal InstrumentProvider GetResponsibleProvider(Instrument instrument)
        {
            return GetResponsibleProvider(instrument, false);
        }

        /// <summary>
        /// Gets the responsible <see cref="InstrumentProvider"/> for the specified <see cref="Instrument"/>; throws an exception if no responsible provider found.
        /// </summary>
        /// <param name="instrument">The <see cref="Instrument"/> to get the responsible provider.</param>
        /// <param name="throwException">Throw exception if no responsible provider found.</param>
        /// <returns>Returns the responsible <see cref="InstrumentProvider"/> for the specified <see cref="Instrument"/>.</returns>
        internal InstrumentProvider GetResponsibleProvider(Instrument instrument, bool throwException)
        {
            Guard.ThrowArgumentNullException(instrument);
            // An instrument without an entry throws ArgumentNullException here instead of falling
            // through to the entry lookup.
            Guard.ThrowArgumentNullException(instrument.InstrumentEntry);
            return GetResponsibleProvider(instrument.InstrumentEntry, throwException);
        }

        /// <summary>
        /// Gets all registered <see cref="Instrument"/>s for the specified <see cref="InstrumentEntry"/>.
        /// </summary>
        /// <param name="entry">The <see cref="InstrumentEntry"/> to get all registered <see cref="Instrument"/>s.</param>
        /// <returns>Returns all registered <see cref="Instrument"/>s for the specified <see cref="InstrumentEntry"/>.</returns>
        public List<Instrument> GetInstruments(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            // Reads the Instruments snapshot, which is taken under the lock.
            return Instruments.Where(i => CompareOperations.Equal(entry, i.InstrumentEntry)).ToList();
        }

        /// <summary>
        /// Blocks the current thread until at least one instrument is connected or the time-out interval elapses.
        /// </summary>
        /// <param name="timeout">Time-out interval. The maximum is the maximum value representable by <see cref="Int32"/> (~68 years).
        /// If zero (0), the method will check the state of the instrument and receive control immediately.
        /// </param>
        /// <returns>true if at least one instrument was registered; otherwise, false (null if <see cref="InstrumentProvider"/> available).</returns>
        public bool WaitForInstrument(TimeSpan timeout)
        {
            return WaitForInstrument(timeout, null);
        }

        /// <summary>
        /// Blocks the current thread until at least one instrument is connected or the time-out interval elapses.
        /// </summary>
        /// <param name="timeout">Time-out interval. The maximum is the maximum value representable by <see cref="Int32"/> (~68 years).
        /// If zero (0), the method will check the state of the instrument and receive control immediately.</param>
        /// <param name="predicate">A condition to test for finding a instrument.</param>
        /// <returns>true if at least one instrument was registered; otherwise, false (null if <see cref="InstrumentProvider"/> available).</returns>
        public bool WaitForInstrument(TimeSpan timeout, Func<InstrumentEntry, bool> predicate)
        {
            Logger.LogDebug($"Starting wait for instrument with timeout '{timeout}'");
            lock (ThreadOperations.InstrumentLockManagerObject)
            {
                // With no providers, no entry can ever appear, so false is returned at once
                // instead of waiting out the timeout.
                if (instrumentProviderCollection.Count == 0)
                {
                    Logger.LogDebug("wait for instrument: no instrument provider: cancel wait for instrument");
                    return false;
                }
            }

            // Elapsed time is measured from wall-clock time, so a system clock change alters the
            // effective wait.
            var start = DateTime.Now;
            var instrumentConnected = false;
            while (!instrumentConnected)
            {
                var span = DateTime.Now - start;
                // Checked before each poll, so a zero timeout still performs one check; for
                // example, with timeout 0 and an entry present, the result is true.
                if (span > timeout)
                {
                    Logger.LogDebug("wait for instrument: timeout reached, no instrument found");
                    break;
                }

                lock (ThreadOperations.InstrumentLockManagerObject)
                {
                    instrumentConnected = instrumentEntryCollection.Count > 0;
                    if (instrumentConnected && predicate != null)
                    {
                        // With a predicate, at least one entry must satisfy it; entries present
                        // but not matching keep the loop waiting.
                        instrumentConnected = instrumentEntryCollection.Any(predicate);
                    }

                    if (instrumentConnected)
                    {
                        // Logs the first entry in the list, which is not necessarily the one that
                        // matched the predicate.
                        Logger.LogDebug($"wait for instrument: instrument found after '{span}': {instrumentEntryCollection.First()}");
                    }
                }

                if (!instrumentConnected)
                {
                    // Polls every 500 ms, so detection can lag up to half a second, and the wait
                    // can exceed the timeout by up to one sleep interval.
                    Thread.Sleep(500);
                }
            }

            return instrumentConnected;
        }

        /// <summary>
        /// Blocks the current thread until at least one instrument is connected.
        /// </summary>
        /// <returns>true if at least one instrument was registered; otherwise, false (null if <see cref="InstrumentProvider"/> available).</returns>
        public bool WaitForInstrument()
        {
            // "Wait forever" is approximated by 1000 days.
            return WaitForInstrument(TimeSpan.FromDays(1000));
        }

        /// <summary>
        /// Disposes this object.
        /// </summary>
        public void Dispose()
        {
            Logger.LogInformation("dispose instrument manager");
            // Instruments are disposed first, iterating over a copy because disposal may
            // unregister them from instrumentCollection.
            foreach (var instrument in instrumentCollection.ToList())
            {
                instrument.Dispose();
            }

            foreach (var provider in instrumentProviderCollection.ToList())
            {
                // Unregistered before being disposed, so the manager's handlers are detached and
                // its entries removed before the provider is torn down.
                UnregisterProvider(provider);
                provider.Dispose();
            }

            lock (ThreadOperations.InstrumentLockManagerObject)
            {
                instrumentProviderCollection.Clear();
            }
        }

        /// <summary>
        /// Occurs on instrument event. Raised from provider communication channel.
        /// </summary>
        /// <param name="sender">The sender object of this event.</param>
        /// <param name="e">The <see cref="InstrumentEventParameterEventArgs"/> instance containing the event data.</param>
        private void OnProviderInstrumentEvent(object sender, InstrumentEventParameterEventArgs e)
        {
            Logger.LogInformation("instrument event '{0}'", e);
            // Manager subscribers are notified before the instruments bound to the entry receive
            // the parameter.
            InstrumentEvent?.Invoke(this, e);
            GetInstruments(e.InstrumentEntry).ForEach(i => i.Event(e.Parameter));
        }

        /// <summary>
        /// Occurs on instrument removed from provider side.
        /// </summary>
        /// <param name="sender">The sender object of this event.</param>
        /// <param name="e">The <see cref="InstrumentEntryEventArgs"/> instance containing the event data.</param>
        private void OnProviderInstrumentRemoved(object sender, InstrumentEntryEventArgs e)
        {
            OnInstrumentEntryRemoved(e.InstrumentEntry);
        }

        /// <summary>
        /// Occurs on instrument added from provider side.
        /// </summary>
        /// <param name="sender">The sender object of this event.</param>
        /// <param name="e">The <see cref="InstrumentEntryEventArgs"/> instance containing the event data.</param>
        private void OnProviderInstrumentAdded(object sender, InstrumentEntryEventArgs e)
        {
            OnInstrumentEntryAdded(e.InstrumentEntry);
        }

        /// <summary>
        /// Occurs when a provider instrument entry is removed.
        /// </summary>
        /// <param name="entry">The manageable instrument.</param>
        /// <exception cref="ArgumentNullException"><paramref>
        ///   <name>entry</name>
        /// </paramref> is <see langword="null"/>.</exception>
        private void OnInstrumentEntryRemoved(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            Logger.LogInformation("provider instrument removed '{0}'", entry);
            lock (ThreadOperations.InstrumentLockManagerObject)
            {
                // Only the list change is locked; events are raised after the lock is released, so
                // handlers run without holding it.
                instrumentEntryCollection.Remove(entry);
            }

            InstrumentEntryRemoved?.Invoke(this, new InstrumentEntryEventArgs(entry));
            // Instruments are matched with EqualForReconnect and their targeted serial number
            // rather than plain equality, so instruments bound to an entry that went away are
            // still found.
            foreach (var instrument in GetInstrumentsForReconnect(entry))
            {
                // indicate the instrument is not available at the moment; not functioning (e.g. instrument set current returns 0.0 A)
                instrument.RemoveFromProvider();
                InstrumentUnavailable?.Invoke(this, new InstrumentEventArgs(instrument));
            }
        }

        /// <summary>
        /// Occurs when a new provider instrument entry is added.
        /// </summary>
        /// <param name="entry">The manageable instrument.</param>
        /// <exception cref="ArgumentNullException"><paramref>
        ///   <name>entry</name>
        /// </paramref> is <see langword="null"/>.</exception>
        private void OnInstrumentEntryAdded(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            Logger.LogInformation("provider instrument added '{0}'", entry);
            lock (ThreadOperations.InstrumentLockManagerObject)
            {
                // No duplicate check; an entry reported twice by a provider appears twice in the
                // list.
                instrumentEntryCollection.Add(entry);
            }

            // Instruments are made available again before InstrumentEntryAdded is raised, so
            // subscribers to that event already see them working.
            foreach (var instrument in GetInstrumentsForReconnect(entry))
            {
                // indicate the instrument is available again
                instrument.AddFromProvider(entry);
                InstrumentAvailable?.Invoke(this, new InstrumentEventArgs(instrument));
            }

            InstrumentEntryAdded?.Invoke(this, new InstrumentEntryEventArgs(entry));
        }

        /// <summary>
        /// Gets all registered <see cref="Instrument"/>s for the specified <see cref="InstrumentEntry"/>.
        /// </summary>
        /// <param name="entry">The reconnected <see cref="InstrumentEntry"/>.</param>
        /// <returns>Returns all registered <see cref="Instrument"/>s for the specified <see cref="InstrumentEntry"/>.</returns>
        private List<Instrument> GetInstrumentsForReconnect(InstrumentEntry entry)
        {
            Guard.ThrowArgumentNullException(entry);
            // Uses the Instruments snapshot, so the loops in the entry handlers are safe if
            // handlers register or unregister instruments.
            return Instruments.Where(i => CompareOperations.EqualForReconnect(entry, i.InstrumentEntry, i.targetedSerialNumber)).ToList();
        }
        /// <summary>
        /// Raises the instrument command executed event.
        /// </summary>
        /// <param name="argsPredicate">The arguments predicate.</param>
        internal void RaiseInstrumentCommandExecuteEvent(Func<InstrumentComamndEventArgs> argsPredicate)
        {
            if (argsPredicate != null)
            {
                // The arguments are built only when the predicate is non-null; with no subscribers
                // the predicate still runs.
                InstrumentCommandExecute?.Invoke(this, argsPredicate());
            }
        }

        ICollection IInstrumentManager.InstrumentEntries
        {
            // A copied list is returned for COM clients, who receive a non-generic collection.
            get { return InstrumentEntries.ToList(); }
        }

        InstrumentEntry IInstrumentManager.GetInstrumentEntry(int index)
        {
            // Indexes a new snapshot on every call; an index from an earlier count may be out of
            // range after entries change, and then ElementAt throws ArgumentOutOfRangeException.
            return InstrumentEntries.ElementAt(index);
        }

        void IInstrumentManager.RegisterProvider(InstrumentProvider provider)
        {
            RegisterProvider(provider);
        }

        void IInstrumentManager.UnregisterProvider(InstrumentProvider provider)
        {
            UnregisterProvider(provider);
        }

        bool IInstrumentManager.WaitForInstrument()
        {
            return WaitForInstrument();
        }

        bool IInstrumentManager.WaitForInstrumentWithTimeout(int minutes, int seconds, int milliseconds)
        {
            // TimeSpan normalizes overflowing parts; for example, 0 minutes, 90 seconds and 0
            // milliseconds gives 1 minute 30 seconds.
            return WaitForInstrument(new TimeSpan(0, 0, minutes, seconds, milliseconds));
        }


        /// <summary>
        /// The exception messages.
        /// </summary>
        internal static class ExceptionMessages
        {
            /// <summary>
            /// The no responsible provider found
            /// </summary>
            public const string NoResponsibleProviderFound = "No responsible provider found.";
        }
    }
}
