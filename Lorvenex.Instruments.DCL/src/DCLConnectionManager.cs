/*
 * Keeps one DCLWrapperWebsocket per instrument identifier and reference-counts the event ids
 * registered on it. The first registration for an identifier creates the socket and hooks it into
 * the shared InstrumentEvent. The socket is disconnected and dropped when its last registration is
 * removed, when all are cleared, or when ClearConnections runs. Every public method holds a lock
 * on the dictionary, so the connect in RegisterEventMessage blocks all other calls until it
 * returns.
 */
using System;
using System.Collections.Generic;
using Lorvenex.Data.Communication;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging.Abstractions;

namespace Lorvenex.Instruments
{
    /// <summary>
    /// This class manages the connections to the DCL.
    /// It tries to detect the consumers of the connections and cleans them up after all consumers have unregistered events.
    /// </summary>
    internal class DCLConnectionManager
    {
        /// <summary>
        /// Keyed by InstrumentInfo.Identifier; it also serves as the lock object for all members.
        /// </summary>
        readonly Dictionary<string, InstrumentConnectionChannel> connectionStatus = new();

        public event EventHandler<DclWrapperInstrumentEventParameterEventArgs>? InstrumentEvent;

        internal class InstrumentConnectionChannel
        {
            /// <summary>
            /// Counts registrations per event id. An id is present only while its count is above
            /// zero.
            /// </summary>
            readonly Dictionary<uint, int> eventIdCounts = new Dictionary<uint, int>();

            internal InstrumentConnectionChannel(InstrumentEntry entry, DCLWrapperWebsocket webSocket)
            {
                Entry = entry;   
                WebSocket = webSocket;
            }

            public InstrumentEntry Entry { get; }
            public DCLWrapperWebsocket WebSocket { get; }
            /// <summary>
            /// The sum of all counts in eventIdCounts, so HasRegisteredEvents needs no iteration.
            /// </summary>
            int eventIdTotalCount = 0;
            public bool HasRegisteredEvents => eventIdTotalCount > 0;

            /// <summary>
            /// Duplicates are counted. For example, registering id 5 twice gives {5: 2} and a total
            /// of 2, so two unregistrations are needed before the channel counts as idle.
            /// </summary>
            public void RegisterEventMessage(uint eventId)
            {
                eventIdCounts.TryAdd(eventId, 0);
                eventIdCounts[eventId]++;
                eventIdTotalCount++;
            }

            public void UnregisterEventMessage(uint eventId)
            {
                // Ids that are unknown or already at zero are ignored, which keeps the total from
                // going negative.
                if (eventIdCounts.GetValueOrDefault(eventId, 0) > 0)
                {
                    eventIdCounts[eventId]--;
                    eventIdTotalCount--;
                    if (eventIdCounts[eventId] == 0)
                    {
                        eventIdCounts.Remove(eventId);
                    }
                }
            }

            public void UnregisterAllEventMessages()
            {
                eventIdCounts.Clear();
                eventIdTotalCount = 0;
            }
        }

        public DCLConnectionManager(DCLWrapperOptions options)
        {
            Options = options;
        }

        public DCLWrapperOptions Options { get; }

        public void RegisterEventMessage(InstrumentEntry entry, uint eventId)
        {
            lock(connectionStatus)
            {
                if (!connectionStatus.TryGetValue(entry.InstrumentInfo.Identifier, out var instrument))
                {
                    // If the logging backend returns no factory, a NullLoggerFactory is used, so
                    // the socket always gets a non-null factory.
                    instrument = new InstrumentConnectionChannel(entry, new DCLWrapperWebsocket(entry, Options, Logging.LoggerManager.GetBackingFactory() ?? new NullLoggerFactory()));
                    // Events from every instrument socket are re-raised with the manager as
                    // sender. The event args identify the instrument.
                    instrument.WebSocket.InstrumentEvent += (_, args) =>
                        {InstrumentEvent?.Invoke(this, args);};
                    connectionStatus[entry.InstrumentInfo.Identifier] = instrument;
                }
                // The count rises before connecting so the catch block below has a registration to
                // roll back.
                instrument.RegisterEventMessage(eventId);
                try
                {
                    // Connect runs on every registration, not only for a new socket. It waits
                    // synchronously while the lock is held.
                    var task = instrument.WebSocket.Connect();
                    task.ConfigureAwait(false);
                    task.GetAwaiter().GetResult();
                }
                catch
                {
                    // A failed connect undoes only this registration. The socket is removed and
                    // disconnected only if no other registrations remain, and the original
                    // exception is rethrown.
                    instrument.UnregisterEventMessage(eventId);
                    if (instrument.HasRegisteredEvents == false)
                    {
                        connectionStatus.Remove(entry.InstrumentInfo.Identifier);
                        instrument.WebSocket.Disconnect();
                    }
                    throw;
                }
            }
        }

        /// <summary>
        /// Identifiers that have no channel are ignored. The socket is disconnected only once the
        /// total registration count reaches zero.
        /// </summary>
        public void UnregisterEventMessage(InstrumentInfo entry, uint eventId)
        {
            lock (connectionStatus)
            {
                if (connectionStatus.TryGetValue(entry.Identifier, out var instrument))
                {
                    instrument.UnregisterEventMessage(eventId);
                    if (instrument.HasRegisteredEvents == false)
                    {
                        instrument.WebSocket.Disconnect();
                        connectionStatus.Remove(entry.Identifier);
                    }
                }
            }   
        }

        /// <summary>
        /// Drops the channel regardless of how many registrations are left.
        /// </summary>
        public void UnregisterAllEventMessages(InstrumentInfo info)
        {
            lock (connectionStatus)
            {
                if (connectionStatus.TryGetValue(info.Identifier, out var instrument))
                {
                    instrument.UnregisterAllEventMessages();
                    instrument.WebSocket.Disconnect();
                    connectionStatus.Remove(info.Identifier);
                    
                }
            }    
        }

        /// <summary>
        /// Disconnects every socket and forgets all registrations. A later RegisterEventMessage
        /// starts again with a new socket.
        /// </summary>
        public void ClearConnections()
        {
            lock(connectionStatus)
            {
                foreach (var instrument in connectionStatus.Values)
                {
                    
                    instrument.WebSocket.Disconnect();
                }
                connectionStatus.Clear();
            }
        }

        /// <summary>
        /// Hands out a socket only while it has registrations. A channel with no registrations, or
        /// an unknown identifier, gives false and null.
        /// </summary>
        public bool RequiresWebsocket(string identifier, [NotNullWhen(true)] out DCLWrapperWebsocket? webSocket)
        {
            lock(connectionStatus)
            {
                if (connectionStatus.TryGetValue(identifier, out var instrument) && instrument.HasRegisteredEvents)
                {
                    webSocket = instrument.WebSocket;
                    return true;
                }
                webSocket = null;
                return false;
            }
        }
    }
}
