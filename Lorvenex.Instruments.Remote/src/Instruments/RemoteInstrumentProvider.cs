/*
 * Exposes instruments on a remote server through the InstrumentProvider base by forwarding each
 * provider operation over one InstrumentRemoteConnection. Run opens the connection and checks the
 * server version, and only after both succeed are Address set and OnRun called. Each operation
 * override first calls ThrowNoRunning, then sends its request to the "data/instruments" path;
 * connect, disconnect, is-connected and text send-receive build their XML envelopes with
 * RemoteEnvelopOperations. Added, removed and event notifications from the connection are passed
 * on to the base class until OnStop detaches them and disposes the connection.
 */
namespace Lorvenex.Instruments
{
    using System;
    using Lorvenex.Data.Communication;
    using Lorvenex.Instruments.Core.Remote;
    using Lorvenex.Internal;
    /// <summary>
    /// Adds nothing to Exception beyond the message passed to its base constructor.
    /// </summary>
    public class InvalidServerVersionException : Exception
    {
        public InvalidServerVersionException(string message) : base(message)
        { }
    }
    public class RemoteInstrumentProvider : InstrumentProvider
    {
        /// <summary>
        /// Null while not running: set by Run, cleared by OnStop and by a failed start, which is
        /// what ThrowNoRunning tests.
        /// </summary>
        private InstrumentRemoteConnection connection;
        private string address;
        /// <summary>
        /// Fixed identifier handed to the base constructor, so every instance of this provider
        /// reports the same Id.
        /// </summary>
        public static Guid Id { get; } = new Guid("CF19E422-9800-4EE2-BBF7-D59E1ADA3723");

        public RemoteInstrumentProvider() : base(Id)
        { }
        public string Address
        {
            get { return address; }
            private set { SetProperty(value, out address); }
        }
        /// <summary>
        /// Handlers are attached before the start so that no instrument of the first refresh is
        /// missed; a server of another version is stopped again and the start fails.
        /// </summary>
        public void Run(string host)
        {
            connection = new InstrumentRemoteConnection();
            connection.InstrumentAdded += OnInstrumentAdded;
            connection.InstrumentRemoved += OnInstrumentRemoved;
            connection.InstrumentEvent += OnInstrumentEvent;
            try
            {
                connection.Start(host);
                connection.CheckVersion();
            }
            catch (Exception)
            {
                connection.Dispose();
                connection = null;
                throw;
            }
            Address = connection.Address;
            OnRun();
        }
        protected override void OnConnect(InstrumentEntry entry)
        {
            ThrowNoRunning();
            connection.SendReceive("data/instruments", RemoteEnvelopOperations.ToRemoteEnvelopeForInitConnection(entry));
        }
        protected override void OnDisconnect(InstrumentEntry entry)
        {
            ThrowNoRunning();
            connection.SendReceive("data/instruments", RemoteEnvelopOperations.ToRemoteEnvelopeForDeInitConnection(entry));
        }
        protected override bool OnIsConnected(InstrumentEntry entry)
        {
            ThrowNoRunning();
            // A missing BoolReturn yields null, which compares as not connected.
            return connection.SendReceive("data/instruments", RemoteEnvelopOperations.ToRemoteEnvelopeForIsConnected(entry)).BoolReturn == true;
        }
        protected override string OnSendReceive(InstrumentEntry entry, string data)
        {
            ThrowNoRunning();
            // ToRemoteEnvelope parses data as XML, so it must be a well-formed document with a
            // single root or the call throws before anything is sent.
            return connection.SendReceive("data/instruments", entry, data, RemoteEnvelopOperations.ToRemoteEnvelope(entry, data, true));
        }
        protected override void OnSend(InstrumentEntry entry, string data)
        {
            ThrowNoRunning();
            connection.Send("data/instruments", entry, data);
        }
        protected override string OnReceive(InstrumentEntry entry)
        {
            ThrowNoRunning();
            return connection.Receive("data/instruments", entry);
        }
        protected override byte[] OnSendReceive(InstrumentEntry entry, uint commandId, byte[] input, uint destinationId)
        {
            ThrowNoRunning();
            return connection.SendReceive("data/instruments", entry, commandId, input, destinationId);
        }
        protected override void OnStop()
        {
            ThrowNoRunning();
            // Reverses the subscriptions made in Run before the connection is stopped and
            // released; Address is cleared last.
            connection.InstrumentAdded -= OnInstrumentAdded;
            connection.InstrumentRemoved -= OnInstrumentRemoved;
            connection.InstrumentEvent -= OnInstrumentEvent;
            connection.Stop();
            connection.Dispose();
            connection = null;
            Address = null;
        }


        protected override void OnRegisterEventMessage(InstrumentEntry entry, uint eventId)
        {
            ThrowNoRunning();
            connection.RegisterEventMessage("data/instruments", entry, eventId);
        }
        protected override void OnUnregisterEventMessage(InstrumentEntry entry, uint eventId)
        {
            ThrowNoRunning();
            connection.UnregisterEventMessage("data/instruments", entry, eventId);
        }
        void OnInstrumentRemoved(object sender, InstrumentEntryEventArgs e)
        {
            OnInstrumentRemoved(e.InstrumentEntry);
        }
        void OnInstrumentAdded(object sender, InstrumentEntryEventArgs e)
        {
            OnInstrumentAdded(e.InstrumentEntry);
        }
        void OnInstrumentEvent(object sender, InstrumentEventParameterEventArgs e)
        {
            OnInstrumentEvent(e.InstrumentEntry, e.Parameter);
        }

        #region Helper
        void ThrowNoRunning()
        {
            if (connection == null || !IsRunning) { throw new InvalidOperationException("InstrumentProviderRemote is not running."); }
        }
        #endregion
    }
}
