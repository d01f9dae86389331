/*
 * Keeps one WebSocket connection to a single instrument through the DCL proxy and carries
 * Lorvenex3 binary frames over it. Outgoing commands are framed by DCLWrapperProtocolData, and
 * their awaiting TaskCompletionSources are parked in per-kind dictionaries keyed by command id. A
 * background listen loop reassembles incoming frames and then either completes the matching
 * pending task or raises InstrumentEvent. Connect must run before any send, because the send
 * methods use the socket that OpenConnection creates. Receive errors and server closes trigger
 * Reconnect, while Disconnect ends the instance for good.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Core.Wrapper;
using Lorvenex.Internal;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Instruments;

internal class DCLWrapperWebsocket
{
    private readonly TimeSpan commandTimeout;
    /// <summary>
    /// Binary requests awaiting a reply, keyed by command id. The dictionary object itself is the
    /// lock for every access.
    /// </summary>
    private readonly Dictionary<uint, TaskCompletionSource<byte[]>> pendingBinaryRequests = new();
    /// <summary>
    /// XML requests awaiting a reply, keyed by command id and locked the same way as the binary
    /// dictionary.
    /// </summary>
    private readonly Dictionary<uint, TaskCompletionSource<string>> pendingXmlRequests = new();
    private readonly InstrumentEntry entry;
    private readonly DCLWrapperOptions options;
    private readonly string wsUri;
    private ClientWebSocket webSocket;
    private readonly ILogger<DCLWrapperWebsocket> logger;
    /// <summary>
    /// Cancelled only by Disconnect. Once it is cancelled, OpenConnection does nothing, Connect
    /// throws, and the listen loop exits at its next check.
    /// </summary>
    private readonly CancellationTokenSource cancellationTokenSource;
    /// <summary>
    /// A plain flag, not a lock, that makes a Reconnect call return at once while another reconnect
    /// is in progress.
    /// </summary>
    private bool isReconnecting;
    /// <summary>
    /// Lets OpenConnection start at most one listen loop: a reconnect triggered from inside Listen
    /// finds this task still running and does not start another.
    /// </summary>
    private Task listenTask;

    /// <summary>
    /// The socket URI is built here, so a blank DCLRequestUri, an unsupported ApiVersion or an
    /// identifier shorter than four characters throws at construction rather than at Connect.
    /// </summary>
    public DCLWrapperWebsocket(
        InstrumentEntry entry
        , DCLWrapperOptions options
        , ILoggerFactory loggerFactory)
    {
        this.entry = entry;
        this.options = options;
        wsUri = GetWebsocketUri();
        logger = loggerFactory.CreateLogger<DCLWrapperWebsocket>();
        cancellationTokenSource = new CancellationTokenSource();
        commandTimeout = options.Timeout;
    }

    public event EventHandler<DclWrapperInstrumentEventParameterEventArgs> InstrumentEvent;

    /// <summary>
    /// Fails a pending request from an error reply. For XML replies the payload is parsed as a
    /// DataCommandResult to get the error text; any parse failure is swallowed and leaves the text
    /// null. TrySetException does nothing if the task has already timed out or completed.
    /// </summary>
    private static void SetException<T>(TaskCompletionSource<T> taskCompletionSource, Lorvenex3ProtocolMessage lorvenex3Message)
    {
        string error = null;
        if (lorvenex3Message.Header.IsXml)
        {
            try
            {
                var result = XmlDocumentOperations.Load<DataCommandResult>(
                    Encoding.UTF8.GetString(lorvenex3Message.Data.ToArray()));
                error = result?.Error?.Text;
            }
            catch (Exception _)
            {
            }
        }

        taskCompletionSource.TrySetException(new LORVENEXCommunicationException((int)lorvenex3Message.Header.Status, error)
        {
            IsUserError = true
        });
    }

    /// <summary>
    /// Throws after Disconnect. Otherwise it opens the socket and starts listening, or does nothing
    /// if a socket that is not Closed already exists.
    /// </summary>
    public async Task Connect()
    {
        if (cancellationTokenSource.IsCancellationRequested)
        {
            throw new InvalidOperationException("Already disconnected");
        }

        await OpenConnection();
    }

    public async Task Disconnect()
    {
        // Cancelling first stops OpenConnection from reconnecting. The listen loop leaves only
        // once its pending receive ends, because that receive ignores this token.
        await cancellationTokenSource.CancelAsync();

        // Only an open socket gets a close handshake, and that handshake is bounded by the command
        // timeout.
        if (webSocket?.State == WebSocketState.Open)
        {
            var cts = new CancellationTokenSource(commandTimeout);
            await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, "Closing", cts.Token);
        }

        webSocket?.Dispose();
        listenTask = null;
    }

    /// <summary>
    /// Sends an XML DataCommand and returns a task for the reply text, matched by the command's Id.
    /// Two concurrent requests with the same Id share one dictionary slot, so the later one
    /// replaces the earlier. The task is cancelled after the command timeout, fails if the send
    /// throws, and otherwise completes in ProcessMessage.
    /// </summary>
    public Task<string> SendReceiveXmlAsync(DataCommand dataCommand)
    {
        if (dataCommand == null)
        {
            throw new ArgumentException("Invalid xml data");
        }

        if (!dataCommand.Id.HasValue)
        {
            throw new ArgumentException("DataCommand has no id");
        }

        // The destination falls back to 17 when the command has none, and the header marks the
        // payload as XML.
        var xml = XmlDocumentOperations.ToXmlWithEntry(dataCommand, entry, true);
        var protocolData = DCLWrapperProtocolData.CreateLorvenex3Message(Encoding.UTF8.GetBytes(xml)
            , (uint)dataCommand.Id.Value, (uint)(dataCommand.DestinationId ?? 17)
            , true);
        var tcs = new TaskCompletionSource<string>();
        var cts = new CancellationTokenSource(commandTimeout);
        cts.Token.Register(() => { tcs.TrySetCanceled(); });
        // Registration happens before the send is queued, so even an immediate reply finds its
        // entry.
        lock (pendingXmlRequests)
        {
            pendingXmlRequests[(uint)dataCommand.Id.Value] = tcs;
        }

        // The send runs on the thread pool, so the task is returned without awaiting. It uses
        // whatever socket the field holds at that moment, and any exception, including from a null
        // socket before Connect, fails the task.
        ThreadPool.QueueUserWorkItem(async x =>
        {
            try
            {
                var cts = new CancellationTokenSource(commandTimeout);
                await webSocket.SendAsync(protocolData,
                    WebSocketMessageType.Binary, true, cts.Token);
            }
            catch (System.Exception ex)
            {
                tcs.TrySetException(ex);
            }
        });

        return tcs.Task;
    }

    /// <summary>
    /// Binary counterpart of SendReceiveXmlAsync. The raw payload is framed without XML marking,
    /// and the reply bytes are matched by commandId in the binary dictionary, with the same timeout
    /// and failure handling.
    /// </summary>
    public Task<byte[]> SendReceiveBinaryAsync(uint commandId, byte[] data, uint destinationId)
    {
        var protocolData = DCLWrapperProtocolData.CreateLorvenex3Message(data, commandId, destinationId, false);
        var tcs = new TaskCompletionSource<byte[]>();
        var cts = new CancellationTokenSource(commandTimeout);
        cts.Token.Register(() => { tcs.TrySetCanceled(); });
        lock (pendingBinaryRequests)
        {
            pendingBinaryRequests[commandId] = tcs;
        }

        ThreadPool.QueueUserWorkItem(async x =>
        {
            try
            {
                var cts = new CancellationTokenSource(commandTimeout);
                var ct = cts.Token;
                await webSocket.SendAsync(protocolData,
                    WebSocketMessageType.Binary, true, ct);
            }
            catch (System.Exception ex)
            {
                tcs.TrySetException(ex);
            }
        });

        return tcs.Task;
    }


    private string GetWebsocketUri()
    {
        if (string.IsNullOrWhiteSpace(options.DCLRequestUri))
        {
            throw new ArgumentException("Invalid DCLRequestUri");
        }

        var sb = new System.Text.StringBuilder();
        sb.Append(options.GetRequestUriWithEndingSlash().Replace("https", "wss"));

        switch (options.ApiVersion.GetValueOrDefault())
        {
            case DclApiVersion.Legacy:
                sb.Append("v0/device/");
                break;

            case DclApiVersion.V3:
                sb.Append("v3/devices/");
                break;

            default:
                // Any other value, such as an integer cast to the enum, is rejected.
                throw new ArgumentException($"Events not supported for api version {options.ApiVersion}");
        }
        

        sb.Append(GetDclId(entry.InstrumentInfo.Identifier));
        sb.Append("/proxy/v1/websocket");
        return sb.ToString();
    }

    /// <summary>
    /// Drops the first four characters, so "ABCD1234" gives "1234" and "ABCD" gives an empty
    /// string. A shorter identifier makes Substring throw.
    /// </summary>
    private string GetDclId(string instrumentInfoIdentifier)
    {
        string id = instrumentInfoIdentifier;
        return id.Substring(4, id.Length - 4);
    }

    /// <summary>
    /// Creates a fresh socket before each connect, because a ClientWebSocket cannot be connected
    /// twice. The lorvenex3 subprotocol is requested on both paths, but the access certificate is
    /// added only when no factory supplies the socket.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(webSocket))]
    private async Task InitializeWebSocket()
    {
        if (options.ClientWebSocketFactory != null)
        {
            webSocket = null;
            webSocket = await options.ClientWebSocketFactory.CreateClientWebSocket();
            webSocket.Options.AddSubProtocol("lorvenex3");
        }
        else
        {
            webSocket = new ClientWebSocket();
            if (options.AccessCertificate != null)
            {
                webSocket.Options.ClientCertificates.Add(options.AccessCertificate);
            }

            webSocket.Options.AddSubProtocol("lorvenex3");
        }

    }

    /// <summary>
    /// Waits three seconds, disposes the current socket and opens a new one. Failures are only
    /// logged; the listen loop keeps running and calls this again on its next receive error.
    /// </summary>
    private async Task Reconnect()
    {
        if (!isReconnecting)
        {
            logger.LogInformation("Reconnecting websocket for {instrument}", entry.InstrumentInfo.Identifier);
            isReconnecting = true;
            try
            {
                await Task.Delay(TimeSpan.FromSeconds(3));
                webSocket?.Dispose();
                await OpenConnection();
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error while reconnecting websocket {wsUri}", wsUri);
            }
            finally
            {
                isReconnecting = false;
            }
        }
    }

    /// <summary>
    /// Does nothing after Disconnect, and replaces the socket only when there is none or it reports
    /// Closed. The connect is bounded by the command timeout and also ends on Disconnect through
    /// the linked token.
    /// </summary>
    private async Task OpenConnection()
    {
        if (!cancellationTokenSource.IsCancellationRequested)
        {
            if (webSocket == null || webSocket.State == WebSocketState.Closed)
            {
                await InitializeWebSocket();
                logger.LogInformation("Opening websocket connection to {wsUri}", wsUri);
                var cts = new CancellationTokenSource(commandTimeout);
                var cancellationToken = CancellationTokenSource.CreateLinkedTokenSource(cancellationTokenSource.Token, cts.Token);
                await webSocket.ConnectAsync(new Uri(wsUri), cancellationToken.Token);
                logger.LogInformation("Opened websocket connection to {wsUri}", wsUri);
                // During a reconnect the listen loop is still running here, so a new loop starts
                // only on the first connect or after the old loop has ended.
                if (listenTask == null || listenTask.IsCompleted)
                {
                    listenTask = Listen(cancellationTokenSource.Token);
                }
            }
        }
    }


    /// <summary>
    /// Runs until Disconnect. Each websocket message is gathered into a growable buffer and handed
    /// whole to the partial-message parser. A parser left neither Finished nor in Error is kept, so
    /// the next websocket message continues the same Lorvenex3 message.
    /// </summary>
    private async Task Listen(CancellationToken ctx)
    {
        var partialMessage = new Lorvenex3ProtocolPartialMessage();
        var bufferTooLargeCount = 0;
        var buffer = new byte[10240];
        var dataLength = 0;

        while (!ctx.IsCancellationRequested)
        {
            try
            {
                // Each receive gets a 10240-byte window placed after the data already collected,
                // so the buffer must always hold dataLength + 10240 bytes.
                var memory = new Memory<byte>(buffer, dataLength, 10240);
                // This receive ignores cancellation; Disconnect ends it only by closing or
                // disposing the socket.
                var received = await webSocket.ReceiveAsync(memory, CancellationToken.None);
                if (received.MessageType != WebSocketMessageType.Close)
                {
                    dataLength += received.Count;
                    if (received.EndOfMessage)
                    {
                        partialMessage.Process(new ReadOnlyMemory<byte>(buffer, 0, dataLength));
                        if (partialMessage.CurrentState == Lorvenex3ProtocolPartialMessage.State.Finished)
                        {
                            ProcessMessage(partialMessage.GetLorvenex3Message());
                            partialMessage = new Lorvenex3ProtocolPartialMessage();
                        }
                        else if (partialMessage.CurrentState == Lorvenex3ProtocolPartialMessage.State.Error)
                        {
                            logger.LogError("Error while processing message: {error}", partialMessage.Error);
                            partialMessage = new Lorvenex3ProtocolPartialMessage();
                        }

                        // After more than 20 messages in a row that used under half the buffer,
                        // the buffer is halved, e.g. 40960 to 20480. A 10240-byte buffer halves to
                        // 5120 but is doubled straight back by the check below, so it never stays
                        // under one receive window.
                        if (dataLength < buffer.Length / 2)
                        {
                            bufferTooLargeCount++;
                        }
                        else
                        {
                            bufferTooLargeCount = 0;
                        }

                        dataLength = 0;
                        if (bufferTooLargeCount > 20)
                        {
                            Array.Resize(ref buffer, buffer.Length / 2);
                        }
                    }

                    // Growth example: after a 10240-byte fragment, dataLength is 10240, so a
                    // 10240-byte buffer doubles to 20480 and the next window fits.
                    if (dataLength + 10240 > buffer.Length)
                    {
                        Array.Resize(ref buffer, buffer.Length * 2);
                    }
                }

                // A server close is answered when the socket state still allows it, and then
                // handled like an error by reconnecting.
                if (received.MessageType == WebSocketMessageType.Close)
                {
                    logger.LogInformation("Received close message from websocket {wsUri}", wsUri);
                    if (webSocket.State is WebSocketState.Open or WebSocketState.CloseSent or
                        WebSocketState.CloseReceived)
                    {
                        await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, string.Empty
                            , new CancellationTokenSource(TimeSpan.FromSeconds(10)).Token);
                    }

                    await Reconnect();
                }
            }
            catch (WebSocketException ex)
            {
                logger.LogError(ex, "Error while receiving message from websocket {wsUri}", wsUri);
                await Reconnect();
            }
            catch (OperationCanceledException _)
            {
                await Reconnect();
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error while receiving message from websocket {wsUri}", wsUri);
                await Reconnect();
            }
        }
    }


    /// <summary>
    /// Routes a complete Lorvenex3 message: replies complete pending requests, and events go to
    /// InstrumentEvent. The event runs synchronously on the listen loop, so a slow handler delays
    /// every later receive.
    /// </summary>
    private void ProcessMessage(Lorvenex3ProtocolMessage lorvenex3Message)
    {
        if (!lorvenex3Message.Header.IsEvent)
        {
            // Timeout replies are only logged, and the matching request stays pending until its
            // own timeout cancels it.
            if (lorvenex3Message.Header.IsTimeout)
            {
                logger.LogInformation("Received timeout message with id {eventId}, {message}",
                    lorvenex3Message.Header.CommandId, lorvenex3Message.Header);
                return;
            }

            // Error replies are not matched by command id. One fails the first XML request the
            // dictionary yields, or else the first binary one; with nothing pending, it falls
            // through to the normal lookup below.
            if (lorvenex3Message.Header.HasErrorFlag)
            {
                if (TryRemoveFirst(pendingXmlRequests, out var pendingXmlRequest))
                {
                    SetException(pendingXmlRequest, lorvenex3Message);
                    return;
                }
                else if (TryRemoveFirst(pendingBinaryRequests, out var pendingBinaryRequest))
                {
                    SetException(pendingBinaryRequest, lorvenex3Message);
                    return;
                }
            }

            // The binary dictionary is checked first, so an id pending in both kinds completes the
            // binary request. TrySetResult returns false when the task has already been cancelled,
            // which only logs a warning.
            if (TryRemovePending(pendingBinaryRequests, lorvenex3Message.Header.CommandId, out var binaryTaskCompletionSource))
            {
                if (!binaryTaskCompletionSource.TrySetResult(lorvenex3Message.Data.ToArray()))
                {
                    logger.LogWarning(
                        "Received xml message with id {eventId} but task was already in state {state} completed, {message} for {instrument}",
                        lorvenex3Message.Header.CommandId, binaryTaskCompletionSource.Task.Status, lorvenex3Message.Header,
                        entry.InstrumentInfo.Identifier);
                }
            }
            else if (TryRemovePending(pendingXmlRequests, lorvenex3Message.Header.CommandId, out var xmlTaskCompletionSource))
            {
                if (!xmlTaskCompletionSource.TrySetResult(Encoding.UTF8.GetString(lorvenex3Message.Data.ToArray())))
                {
                    logger.LogWarning(
                        "Received xml message with id {eventId} but task was already in state {state} completed, {message} for {instrument}",
                        lorvenex3Message.Header.CommandId, xmlTaskCompletionSource.Task.Status, lorvenex3Message.Header,
                        entry.InstrumentInfo.Identifier);
                }
            }
            else
            {
                logger.LogWarning(
                    "Received event message with id {eventId} but no request was pending, {message} for {instrument}",
                    lorvenex3Message.Header.CommandId, lorvenex3Message.Header, entry.InstrumentInfo.Identifier);
            }
        }
        else
        {
            logger.LogDebug("Received event with id {id}|{eventId} from {instrument}", lorvenex3Message.Header.Identifier, lorvenex3Message.Header.EventId, entry.InstrumentInfo.Identifier);
            InstrumentEvent?.Invoke(this,
                new DclWrapperInstrumentEventParameterEventArgs(entry.InstrumentInfo,
                    ToInstrumentEventParameter(lorvenex3Message)));
        }
    }

    /// <summary>
    /// Locks the dictionary itself, the same lock taken when requests are registered.
    /// </summary>
    private static bool TryRemovePending<T>(Dictionary<uint, T> requests, uint id, out T value)
    {
        lock (requests)
        {
            return requests.Remove(id, out value);
        }
    }

    /// <summary>
    /// Removes whichever entry the dictionary enumerates first, under the senders' lock; an empty
    /// dictionary returns false.
    /// </summary>
    private static bool TryRemoveFirst<T>(Dictionary<uint, T> requests, out T value)
    {
        lock (requests)
        {
            if (requests.Count == 0)
            {
                value = default;
                return false;
            }

            return requests.Remove(requests.Keys.First(), out value);
        }
    }

    /// <summary>
    /// The header's command id fills both of the first two constructor arguments, and the payload
    /// becomes the event data.
    /// </summary>
    private InstrumentEventParameter ToInstrumentEventParameter(Lorvenex3ProtocolMessage lorvenex3Message)
    {
        return new InstrumentEventParameter(lorvenex3Message.Header.CommandId, lorvenex3Message.Header.CommandId,
            lorvenex3Message.Data.ToArray());
    }
}
