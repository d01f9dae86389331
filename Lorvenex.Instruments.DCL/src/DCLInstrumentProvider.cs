using System.Diagnostics.CodeAnalysis;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Core.Wrapper;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Instruments // do not change namespace
{

    /// <summary>
    /// The DCL instrument provider.
    /// </summary>    
    public class DCLInstrumentProvider : InstrumentProvider
    {
        #region Members

        /// <summary>
        /// The GUID as identifier for DCL instrument provider
        /// </summary>
        public static Guid Id { get; } = new("47FC98CF-7BDB-4E5A-9AFE-DA5EE8685B56");
        #endregion

        #region Private Members

        /// <summary>
        /// The internal DCL wrapper.
        /// </summary>
        private readonly DCLWrapper wrapper;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DCLInstrumentProvider"/> class.
        /// </summary>
        public DCLInstrumentProvider()
            : base(Id)
        {
            wrapper = new DCLWrapper
            {
                ContinueOnCapturedContext = false
            };
        }

        #endregion

        #region public methods

        /// <summary>
        /// Gets the instrument identifiers handled by the instrument provider.
        /// </summary>
        public IEnumerable<string> InstrumentIdentifier => wrapper.InstrumentIdentifier;
        /// <summary>
        /// Add instrument IDs to the instrument provider, only this instruments will be handled.
        /// </summary>
        /// <param name="id">list of serial numbers.</param>
        public void AddInstrumentIdentifier(string id)
        {
            wrapper.AddInstrumentIdentifier(id);
        }

        /// <summary>
        /// Add instrument IDs to the instrument provider, only this instruments will be handled.
        /// </summary>
        /// <param name="ids">Enumerable object where T is instrument serial number.</param>
        public void AddInstrumentIdentifiers(IEnumerable<string> ids)
        {
            wrapper.AddInstrumentIdentifiers(ids);
        }

        #endregion
        #region overrides

        /// <summary>
        /// Performs a one time discovery of an instrument with the given discovery code.
        /// The discovery code is the last eight (8) digits of the instruments MAC-ID.
        /// The discovery code is case insensitive.
        /// </summary>
        /// <returns>Returns the discovery result or null, if the instrument is not found or any other error occurs.</returns>
        /// <param name="dclInitSettings">The DCL initialization settings.</param>
        /// <param name="discoveryCode">The last eight (8) digits of the instruments MAC-ID.</param>
        /// <param name="cancellationToken">A token to cancel the one time discovery in the provided time. </param>
        public async Task<InstrumentDiscoveryResult?> OneTimeDiscovery(DCLInitSettings dclInitSettings, string discoveryCode, CancellationToken cancellationToken = default)
        {
            return await wrapper.OneTimeDiscovery(dclInitSettings, discoveryCode, cancellationToken);
        }

        /// <summary>
        /// Initializes the instrument provider and starts working.
        /// </summary>
        [Security.ExecutionAccess]
        public void Run(DCLInitSettings settings)
        {
            Internal.Guard.ThrowArgumentNullException(settings);
            // initialize the DCL instrument provider
            try
            {
                wrapper.InstrumentAdded += OnInstrumentAdded;
                wrapper.InstrumentRemoved += OnInstrumentRemoved;
                wrapper.ErrorOccurred += OnError;
                wrapper.InstrumentEvent += OnInstrumentEvent;

                // start the provider and run it indefinitely
                wrapper.Init(settings);
                OnRun();
                Logger.LogInformation("starting run successfully with '{settings}'", settings);
            }
            catch (Exception exc)
            {
                Logger.LogError(exc,"running with '{settings}' failed", settings);
                throw;
            }
        }

        protected override string OnSendReceive(InstrumentEntry entry, DataCommand command)
        {
            ThrowNoRunningOrNull(entry);
            lock (GetEntryLock(entry))
            {
                var task = wrapper!.SendReceiveXmlAsync(entry.InstrumentInfo.Identifier, command);
                task.ConfigureAwait(wrapper.ContinueOnCapturedContext);
                return task.GetAwaiter().GetResult();
            }
        }

        protected override byte[] OnSendReceive(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId)
        {
            ThrowNoRunningOrNull(entry);
            lock (GetEntryLock(entry))
            {
                var task = wrapper!.SendReceiveBinaryAsync(entry.InstrumentInfo.Identifier, commandId, input ?? Array.Empty<byte>(), destinationId);
                task.ConfigureAwait(wrapper.ContinueOnCapturedContext);
                return task.GetAwaiter().GetResult();
            }
        }

        protected override Task<byte[]> OnSendReceiveAsync(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId)
        {
            ThrowNoRunningOrNull(entry);
            return Task.Run(() =>
            {
                lock (GetEntryLock(entry))
                {
                    return wrapper!.SendReceiveBinaryAsync(entry.InstrumentInfo.Identifier, commandId, input, destinationId).GetAwaiter().GetResult();
                }
            });
        }

        protected override Task<string> OnSendReceiveAsync(InstrumentEntry entry, DataCommand data)
        {
            ThrowNoRunningOrNull(entry);
            return Task.Run(() =>
            {
                lock (GetEntryLock(entry))
                {
                    return wrapper!.SendReceiveXmlAsync(entry.InstrumentInfo.Identifier, data).GetAwaiter().GetResult();
                }
            });
        }

        protected override void OnSend(InstrumentEntry entry, DataCommand data)
        {
            throw new NotImplementedException();
        }

        protected override string OnReceive(InstrumentEntry entry)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Stops the instrument provider.
        /// All instruments will be unregistered.
        /// </summary>
        protected override void OnStop()
        {
            ThrowNoRunning();
            wrapper.InstrumentAdded -= OnInstrumentAdded;
            wrapper.InstrumentRemoved -= OnInstrumentRemoved;
            wrapper.ErrorOccurred -= OnError;
            wrapper.InstrumentEvent -= OnInstrumentEvent;
            wrapper.Terminate();
        }

        protected override void OnConnect(InstrumentEntry entry)
        {
            ThrowNoRunningOrNull(entry);
            Logger.LogInformation("instrument connected '{entry}'", entry);
        }

        protected override void OnDisconnect(InstrumentEntry entry)
        {
            ThrowNoRunningOrNull(entry);
            Logger.LogInformation("instrument disconnected '{entry}'", entry);
        }

        protected override bool OnIsConnected(InstrumentEntry entry)
        {
            ThrowNoRunningOrNull(entry);
            return true;
        }

        private void OnInstrumentEvent(object? sender, DclWrapperInstrumentEventParameterEventArgs e)
        {
            OnInstrumentEvent(e.InstrumentInfo, e.Parameter);
        }

        protected override void OnRegisterEventMessage(InstrumentEntry entry, uint eventId)
        {
            ThrowNoRunning();
            wrapper.RegisterEventMessage(entry, eventId);
        }

        protected override void OnUnregisterEventMessage(InstrumentEntry entry, uint eventId)
        {
            ThrowNoRunning();
            wrapper.UnregisterEventMessage(entry.InstrumentInfo, eventId);
        }

        private void OnInstrumentAdded(object? sender, DCLWrapperInstrumentEventArgs e)
        {
            OnInstrumentAdded(e.InstrumentInfo);
        }

        private static readonly object lockNoSerialNumber = new object();
        private readonly Dictionary<string, object> lockSerialNumbers = new Dictionary<string, object>();

        private void OnInstrumentRemoved(object? sender, DCLWrapperInstrumentEventArgs e)
        {
            wrapper.UnregisterAllEventMessages(e.InstrumentInfo);
            OnInstrumentRemoved(e.InstrumentInfo);
        }

        private void OnError(object? sender, DCLWrapperErrorEventArgs e)
        {
            Logger.LogError(e.Exception, "Unknown error in DCL wrapper refresh.");
        }


        private void ThrowNoRunningOrNull([NotNull] InstrumentEntry? entry)
        {
            ThrowNoRunning();
            ArgumentNullException.ThrowIfNull(entry);
            ArgumentNullException.ThrowIfNull(entry.InstrumentInfo);
            ArgumentNullException.ThrowIfNull(entry.InstrumentInfo.Identifier);
        }

        private void ThrowNoRunning()
        {
            if (wrapper == null || !IsRunning)
            {
                throw new InvalidOperationException($"{nameof(DCLInstrumentProvider)} is not running.");
            }
        }

        /// <remarks>The DCL uses the serial number as key for received and send functions. 
        /// Therefore only one instrument per serial number may be waiting for an answer.
        /// If two or more instruments try to use the DCL (send/send or send/receive) of the same serial number
        /// the results are unexpected. 
        /// </remarks>
        private object GetEntryLock(InstrumentEntry entry)
        {
            // if the serial number is not set we can assume this is not an DCL-Instrument.
            // All NON-DCL-Instruments should have an unique serial number, a unique GUID at least.
            // But to be extra secure we always return the same object in case of missing serial numbers.
            if (string.IsNullOrEmpty(entry?.InstrumentInfo?.SerialNumber))
            {
                return lockNoSerialNumber;
            }
            lock (lockSerialNumbers)
            {
                if (lockSerialNumbers.TryGetValue(entry.InstrumentInfo.SerialNumber, out var obj))
                {
                    return obj;
                }
                obj = new object();
                lockSerialNumbers[entry.InstrumentInfo.SerialNumber] = obj;
                return obj;
            }
        }
        #endregion
    }
}
