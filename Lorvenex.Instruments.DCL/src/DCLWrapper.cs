/*
 * Keeps a set of instrument identifiers, polls a DCL HTTP service for their status on a repeating
 * Rx subscription, and turns changes in which instruments are online into InstrumentAdded and
 * InstrumentRemoved events. Init must run first: it stores the options, creates the connection
 * manager and starts the poller. Each later change to the identifiers restarts the poller, so the
 * next poll uses the new set. Commands go out as XML or binary, either over a websocket connection
 * from the connection manager or as an HTTP POST to a per-instrument proxy URI, and failures are
 * mapped to communication exceptions whose log level depends on the response headers.
 * OneTimeDiscovery turns a discovery code into an access id and then polls a proxy endpoint until
 * access is granted, refused or times out.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Core.Wrapper;
using Lorvenex.Internal;
using Lorvenex.Logging;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Instruments;

/// <summary>
/// Dispose only calls Terminate, so a disposed wrapper is in the same state as a terminated one,
/// and Init can be called on it again.
/// </summary>
public class DCLWrapper : IDisposable
{
    /// <summary>
    /// Identifiers the caller wants tracked, with whitespace removed. Key and value are the same
    /// string, so the dictionary acts as a concurrent set. Its keys are what GetUpdateUris turns
    /// into status requests.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> instrumentIdentifier = new();
    /// <summary>
    /// Instruments that were online in the latest applied poll, keyed by InstrumentInfo.Identifier.
    /// UpdateInstruments adds and removes entries, and ForceInstrumentInfo looks up command targets
    /// here.
    /// </summary>
    private readonly ConcurrentDictionary<string, DCLWrapperInstrumentInfo> instruments = new();

    /// <summary>
    /// Created in Init, so the command and event-registration methods need Init to have run first.
    /// </summary>
    private DCLConnectionManager connectionManager;

    /// <summary>
    /// The current polling subscription. StartInstrumentUpdater disposes and replaces it, and
    /// Terminate disposes it and sets it to null.
    /// </summary>
    private IDisposable subscription;

    public DCLWrapper()
    {
        Logger = LoggerManager.CreateLogger(GetType());
    }


    public event EventHandler<DCLWrapperInstrumentEventArgs> InstrumentAdded;

    public event EventHandler<DCLWrapperInstrumentEventArgs> InstrumentRemoved;

    public event EventHandler<DCLWrapperErrorEventArgs> ErrorOccurred;
    public event EventHandler<DclWrapperInstrumentEventParameterEventArgs> InstrumentEvent;

    /// <summary>
    /// Set by Init. The URI builders, the HTTP clients for commands and polling, and the poll
    /// interval all read it.
    /// </summary>
    public DCLWrapperOptions Options { get; private set; }

    /// <summary>
    /// True from the end of a successful Init until Terminate. While it is false, identifier
    /// changes only update the set and do not start polling.
    /// </summary>
    public bool IsRunning { get; private set; }

    /// <summary>
    /// Passed to ConfigureAwait on the awaits of the HTTP command and polling calls. The first
    /// discovery request always uses false.
    /// </summary>
    public bool ContinueOnCapturedContext { get; set; }

    public IEnumerable<string> InstrumentIdentifier => instrumentIdentifier.Keys;

    protected ILogger Logger { get; }

    public void Dispose()
    {
        Terminate();
    }

    /// <summary>
    /// Starts at Error when the failure is blamed on the DCL and at Warning otherwise. It then
    /// lowers the level to Warning for 410 Gone, for 504 or 503 when the response came via the DCL,
    /// and for any cancellation. For example, a 503 with onDcl true and isViaDcl false stays Error,
    /// while the same 503 with isViaDcl true becomes Warning. The command methods also use the
    /// result to set IsUserError.
    /// </summary>
    private static LogLevel GetLogLevelForException(Exception e, bool onDcl, bool isViaDcl)
    {
        var level = onDcl ? LogLevel.Error : LogLevel.Warning;
        switch (e)
        {
            case HttpRequestException httpRequestException when httpRequestException.StatusCode == HttpStatusCode.Gone:
            case HttpRequestException httpRequestException2 when httpRequestException2.StatusCode == HttpStatusCode.GatewayTimeout && isViaDcl:
            case HttpRequestException httpRequestException3 when httpRequestException3.StatusCode == HttpStatusCode.ServiceUnavailable && isViaDcl:
            case TaskCanceledException:
                level = LogLevel.Warning;
                break;
        }

        return level;
    }

    /// <summary>
    /// A caller-supplied factory wins, and its client is returned as is, so this method applies
    /// neither Timeout nor AccessCertificate to it. Otherwise the client uses a SocketsHttpHandler
    /// that sends the default network credentials to the proxy, or a plain HttpClientHandler. Both
    /// handler paths attach AccessCertificate when it is set and apply options.Timeout.
    /// </summary>
    private static HttpClient CreateHttpClient(DCLWrapperOptions options)
    {
        if (options.HttpClientFactory is not null)
        {
            return options.HttpClientFactory.CreateClient();
        }

        if (options.UseDefaultProxyAuthentication)
        {
            var handler = new SocketsHttpHandler { DefaultProxyCredentials = CredentialCache.DefaultNetworkCredentials };
            if (options.AccessCertificate is not null)
            {
                handler.SslOptions = new System.Net.Security.SslClientAuthenticationOptions
                {
                    ClientCertificates = new X509Certificate2Collection()
                };
                handler.SslOptions.ClientCertificates.Add(options.AccessCertificate);

                // The selection callback returns AccessCertificate for every handshake, whatever
                // issuers the server lists as acceptable.
                handler.SslOptions.LocalCertificateSelectionCallback =
                    (sender, targetHost, localCertificates, remoteCertificate, acceptableIssuers) => options.AccessCertificate;
            }

            
            return new HttpClient(handler) { Timeout = options.Timeout };
        }

        var clientHandler = new HttpClientHandler();
        if (options.AccessCertificate is not null)
        {
            // Manual means only the certificates added to ClientCertificates are offered to the
            // server.
            clientHandler.ClientCertificateOptions = ClientCertificateOption.Manual;
            clientHandler.ClientCertificates.Add(options.AccessCertificate);
        }

        return new HttpClient(clientHandler) { Timeout = options.Timeout };
    }

    /// <summary>
    /// Strips every whitespace character, inner ones included, so " ab c " becomes "abc".
    /// Identifiers then compare equal however they were spaced.
    /// </summary>
    private static string RemoveWhitespace(string input)
    {
        return new string(input.ToCharArray()
            .Where(c => !char.IsWhiteSpace(c))
            .ToArray());
    }

    /// <summary>
    /// An empty or whitespace id throws before the restart, so a failed call leaves polling
    /// untouched.
    /// </summary>
    public void AddInstrumentIdentifier(string id)
    {
        DoAddInstrumentIdentifier(id);
        StartInstrumentUpdater();
    }

    /// <summary>
    /// A null sequence only restarts polling. Ids are added one at a time, so an invalid id partway
    /// through keeps the ids added before it and skips the restart.
    /// </summary>
    public void AddInstrumentIdentifiers(IEnumerable<string> ids)
    {
        if (ids is not null)
        {
            ids.ToList()?.ForEach(DoAddInstrumentIdentifier);
        }

        StartInstrumentUpdater();
    }

    public void RemoveInstrumentIdentifier(string id)
    {
        DoRemoveInstrumentIdentifier(id);
        StartInstrumentUpdater();
    }

    /// <summary>
    /// Same one-at-a-time rules as AddInstrumentIdentifiers: an invalid id throws after earlier
    /// removals and skips the restart.
    /// </summary>
    public void RemoveInstrumentIdentifiers(IEnumerable<string> ids)
    {
        if (ids is not null)
        {
            ids.ToList()?.ForEach(DoRemoveInstrumentIdentifier);
        }

        StartInstrumentUpdater();
    }

    /// <summary>
    /// Instruments stay in the map until the next poll. With no identifiers there are no status
    /// URIs, so that poll returns an empty list and UpdateInstruments removes every instrument.
    /// Terminate passes false because it handles the subscription itself.
    /// </summary>
    public void ClearInstrumentIdentifiers(bool updateImmediately = true)
    {
        instrumentIdentifier.Clear();
        if (updateImmediately)
        {
            StartInstrumentUpdater();
        }
    }

    /// <summary>
    /// Returns at once when already running, so new options take effect only after Terminate.
    /// Options are logged before the null guard runs. Any exception is logged and rethrown with
    /// IsRunning still false.
    /// </summary>
    public void Init(DCLWrapperOptions options)
    {
        try
        {
            if (IsRunning)
            {
                return;
            }

            Logger.LogDebug("init provider with options '{options}'", options);
            Guard.ThrowArgumentNullException(options);

            Options = options;

            connectionManager = new DCLConnectionManager(options);
            connectionManager.InstrumentEvent += OnConnectionManagerOnInstrumentEvent;

            // Forced because IsRunning is still false at this point. IsRunning is set only after
            // the subscription exists.
            StartInstrumentUpdater(true);

            IsRunning = true;
            Logger.LogDebug("init provider with options '{options}' success", options);
        }
        catch (Exception e)
        {
            Logger.LogError(e, "init provider with options '{options}' failed", options);
            throw;
        }
    }

    /// <summary>
    /// Re-raises connection-manager events with the wrapper as sender.
    /// </summary>
    private void OnConnectionManagerOnInstrumentEvent(object? _, DclWrapperInstrumentEventParameterEventArgs args)
    {
        InstrumentEvent?.Invoke(this, args);
    }

    /// <summary>
    /// Returns at once when not running.
    /// </summary>
    public void Terminate()
    {
        if (!IsRunning)
        {
            return;
        }

        try
        {
            if (!IsRunning)
            {
                return;
            }

            Logger.LogDebug("terminate provider");

            // The subscription is disposed before the maps are cleared, so later poll results are
            // no longer delivered to UpdateInstruments.
            subscription?.Dispose();
            subscription = null;
            ClearInstrumentIdentifiers(false);
            // Raises InstrumentRemoved for each known instrument. If this throws, the rethrow
            // leaves IsRunning true.
            ClearInstruments();
            connectionManager.ClearConnections();
            connectionManager.InstrumentEvent -= OnConnectionManagerOnInstrumentEvent;

            IsRunning = false;

            Logger.LogDebug("terminate provider success");
        }
        catch (Exception e)
        {
            Logger.LogError(e, "terminate provider failed");
            throw;
        }
    }

    /// <summary>
    /// Identifiers routed to a websocket skip the HTTP path and its exception mapping below.
    /// Otherwise the identifier must be in the instruments map, or a wrong-identifier communication
    /// exception is thrown. The command is serialized together with the instrument info, POSTed as
    /// text/xml, and the response body is returned as a string.
    /// </summary>
    public async Task<string> SendReceiveXmlAsync(string identifier, DataCommand command)
    {
        if (connectionManager.RequiresWebsocket(identifier, out var websocketConnection))
        {
            return await websocketConnection.SendReceiveXmlAsync(command);
        }

        // Set from the response headers before EnsureSuccessStatusCode, so the
        // HttpRequestException handler knows whether the error came from the instrument and
        // whether it passed through the DCL.
        bool isResponseOriginInstrument = false;
        bool isViaDcl = false;
        try
        {
            Logger.LogDebug("sending/receiving xml data to '{identifier}'", identifier);
            var conn = await ForceInstrumentInfo(identifier);
            var uri = GetCommandUri(conn, null);

            var content = new StringContent(command.ToXmlWithInstrumentInfo(conn.InstrumentInfo, true));
            content.Headers.ContentType = new MediaTypeHeaderValue("text/xml");
            using (var httpClient = CreateHttpClient(Options))
            {
                // A new client is built for each call. Sending and reading the body each get their
                // own token that cancels after Options.Timeout.
                using (var response = await httpClient.PostAsync(uri, content, new CancellationTokenSource(Options.Timeout).Token)
                           .ConfigureAwait(ContinueOnCapturedContext))
                {
                    // A Via entry received by exactly "dcl" marks the response as relayed. An
                    // X-Response-Origin value equal to "device", in any case, marks it as coming
                    // from the instrument.
                    isViaDcl = response.Headers.Via.Any(v => v.ReceivedBy == "dcl");
                    isResponseOriginInstrument = response.Headers.TryGetValues("X-Response-Origin", out var responseOriginHeaders) 
                                                 && responseOriginHeaders.Contains("device", StringComparer.OrdinalIgnoreCase);
                    response.EnsureSuccessStatusCode();

                    var responseBody = await response.Content
                        .ReadAsStringAsync(new CancellationTokenSource(Options.Timeout).Token)
                        .ConfigureAwait(ContinueOnCapturedContext);

                    Logger.LogDebug("xml data received from '{identifier}'", identifier);

                    return responseBody;
                }
            }
        }
        catch (LORVENEXCommunicationException bce)
        {
            LogError(bce, false, identifier);
            throw;
        }
        catch (TaskCanceledException exc)
        {
            LogError(exc, false, identifier);
            throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_CONNECTIONTIMEOUT.Code, exc);
        }
        catch (HttpRequestException exc)
        {
            LogError(exc, false, identifier, !isResponseOriginInstrument, isViaDcl);
            throw new DCLCommunicationException(isResponseOriginInstrument, exc)
            {
                IsUserError = GetLogLevelForException(exc, !isResponseOriginInstrument, isViaDcl) != LogLevel.Error
            };
        }
        catch (Exception exc)
        {
            LogError(exc, false, identifier);
            throw new LORVENEXCommunicationException(ReturnCodes.RCI_GEN_ERROR.Code, exc);
        }
    }

    /// <summary>
    /// Same flow as the XML method, with these differences: the body is POSTed as octet-stream,
    /// null data is sent as an empty body, the URI ends in the command id, and
    /// BinaryCommandException.ThrowError checks the response bytes on both the websocket and HTTP
    /// paths.
    /// </summary>
    public async Task<byte[]> SendReceiveBinaryAsync(string identifier, uint commandId, byte[] data,
        uint destinationId)
    {
        if (connectionManager.RequiresWebsocket(identifier, out var websocketConnection))
        {
            var response = await websocketConnection.SendReceiveBinaryAsync(commandId, data, destinationId);
            BinaryCommandException.ThrowError(response, commandId);
            return response;
        }

        bool isResponseOriginInstrument = false;
        bool isViaDcl = false;
        try
        {
            Logger.LogDebug("sending/receiving binary data to '{identifier}'", identifier);
            var conn = await ForceInstrumentInfo(identifier);
            var uri = GetCommandUri(conn, commandId);

            var content = new ByteArrayContent(data ?? Array.Empty<byte>());
            content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

            using (var httpClient = CreateHttpClient(Options))
            {
                using (var response = await httpClient.PostAsync(uri, content, new CancellationTokenSource(Options.Timeout).Token)
                           .ConfigureAwait(ContinueOnCapturedContext))
                {
                    isViaDcl = response.Headers.Via.Any(v => v.ReceivedBy == "dcl");
                    isResponseOriginInstrument = response.Headers.TryGetValues("X-Response-Origin", out var responseOriginHeaders) 
                                                 && responseOriginHeaders.Contains("device", StringComparer.OrdinalIgnoreCase);
                    response.EnsureSuccessStatusCode();

                    var responseBody = await response.Content
                        .ReadAsByteArrayAsync(new CancellationTokenSource(Options.Timeout).Token)
                        .ConfigureAwait(ContinueOnCapturedContext);

                    // Whatever ThrowError raises here goes through the catch blocks below
                    // according to its exception type.
                    BinaryCommandException.ThrowError(responseBody, commandId);
                    Logger.LogDebug("binary data received from '{identifier}'", identifier);

                    return responseBody;
                }
            }
        }
        catch (LORVENEXCommunicationException bce)
        {
            LogError(bce, true, identifier);
            throw;
        }
        catch (TaskCanceledException exc)
        {
            LogError(exc, true, identifier);
            throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_CONNECTIONTIMEOUT.Code, exc);
        }
        catch (HttpRequestException exc)
        {
            LogError(exc, true, identifier, !isResponseOriginInstrument, isViaDcl);
            throw new DCLCommunicationException(isResponseOriginInstrument, exc)
            {
                IsUserError = GetLogLevelForException(exc, !isResponseOriginInstrument, isViaDcl) != LogLevel.Error
            };
        }
        catch (Exception exc)
        {
            LogError(exc, true, identifier);
            throw new LORVENEXCommunicationException(ReturnCodes.RCI_GEN_ERROR.Code, exc);
        }
    }

    /// <summary>
    /// Builds its client from the options it is given rather than from Options, so it does not
    /// depend on Init. Step one sends a GET to the discovery URI followed by the code, and the
    /// reply's Id becomes the access code. Step two polls the proxy URI for that id. The client is
    /// disposed in the finally block on every path.
    /// </summary>
    public async Task<InstrumentDiscoveryResult> OneTimeDiscovery(DCLWrapperOptions options, string discoveryCode, CancellationToken cancellationToken)
    {
        var httpClient = CreateHttpClient(options);

        try
        {
            // first step is to do discovery
            if (string.IsNullOrWhiteSpace(options.DCLRequestUri))
            {
                throw new ArgumentException("Invalid DCLRequestUri");
            }

            var uri = new StringBuilder();
            uri.Append(options.GetRequestUriWithEndingSlash());
            // A null ApiVersion, or one equal to the enum's default value, selects the v1
            // discovery path. Of the other values, only V3 is accepted.
            if (options.ApiVersion.GetValueOrDefault() == default)
            {
                uri.Append("v1/");
                uri.Append($"discover/device/");
            }
            else if (options.ApiVersion is DclApiVersion.V3)
            {
                uri.Append("v3/");
                uri.Append("discovery/");
            }
            else
            {
                throw new ArgumentException($"Unknown ApiVersion {options.ApiVersion}");
            }

            uri.Append(discoveryCode);

            DiscoverReply reply;
            try
            {
                reply = await httpClient.GetFromJsonAsync<DiscoverReply>(new Uri(uri.ToString(), UriKind.Absolute), new CancellationTokenSource(options.Timeout).Token)
                    .ConfigureAwait(false);
            }
            catch (HttpRequestException e) when (e.StatusCode == HttpStatusCode.Gone)
            {
                // return gone in case of gone
                return new InstrumentDiscoveryResult(InstrumentDiscoveryResultType.NotFound);
            }
            catch (HttpRequestException e) when (e.StatusCode == HttpStatusCode.NotFound)
            {
                // or not found
                return new InstrumentDiscoveryResult(InstrumentDiscoveryResultType.NotFound);
            }

            // The Id from the reply is used in the proxy URI and returned as the access code on
            // success.
            string accessCode = reply?.Id;

            // step 2 is to request access to the instrument by harassing him
            // using the proxy "endpoint"
            // we use a linked cancellation token to limit the haressing time to 5 minutes
            var cts = new CancellationTokenSource(TimeSpan.FromMinutes(5));
            // Cancels as soon as either the five-minute source or the caller's token fires.
            var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cts.Token, cancellationToken);

            try
            {
                bool firstRequest = true;
                var baseProxyUri = new StringBuilder();
                baseProxyUri.Append(options.GetRequestUriWithEndingSlash());
                baseProxyUri.Append("v0/device/");
                baseProxyUri.Append(accessCode);
                baseProxyUri.Append("/proxy/");

                // Set on the client's default headers, so the discovery code goes with every proxy
                // request in the loop.
                httpClient.DefaultRequestHeaders.Add("X-Auth-DT", discoveryCode);
                while (true)
                {
                    try
                    {
                        using var response = await httpClient.GetAsync(baseProxyUri.ToString(), linkedTokenSource.Token)
                            .ConfigureAwait(ContinueOnCapturedContext);
                        // 200 grants access and returns the access code. 403 ends in a rejection
                        // that records whether the very first request was refused. Any other
                        // status, or a transport error, waits 400 ms and tries again.
                        switch (response.StatusCode)
                        {
                            case HttpStatusCode.OK:
                                return new InstrumentDiscoveryResult(accessCode);
                            case HttpStatusCode.Forbidden:
                                return new InstrumentDiscoveryResult(firstRequest
                                    ? InstrumentDiscoveryResultType.RejectedOnFirstRequest
                                    : InstrumentDiscoveryResultType.NotPermanentlyRejected);
                            default:
                                firstRequest = false;
                                await Task.Delay(400, linkedTokenSource.Token);
                                break;
                        }
                    }
                    catch (HttpRequestException)
                    {
                        firstRequest = false;
                        await Task.Delay(400, linkedTokenSource.Token);
                    }
                }
            }
            catch (TaskCanceledException)
            {
                return new InstrumentDiscoveryResult(InstrumentDiscoveryResultType.Timeout);
            }
        }
        finally
        {
            httpClient?.Dispose();
        }
    }

    /// <summary>
    /// Override hook, called after an instrument leaves the map and before InstrumentRemoved is
    /// raised. The base does nothing.
    /// </summary>
    protected virtual void OnInstrumentsRemoved(InstrumentInfo info)
    { }

    /// <summary>
    /// Override hook, called after an instrument enters the map and before InstrumentAdded is
    /// raised. The base does nothing.
    /// </summary>
    protected virtual void OnInstrumentsAdded(InstrumentInfo info)
    { }

    /// <summary>
    /// Passed on to the connection manager only when SwitchToWebSocketForEvents is set. Otherwise
    /// the registration is dropped with a warning.
    /// </summary>
    internal void RegisterEventMessage(InstrumentEntry entry, uint eventId)
    {
        if (Options.SwitchToWebSocketForEvents)
        {
            connectionManager.RegisterEventMessage(entry, eventId);
        }
        else
        {
            Logger.LogWarning("Not registering events without websockets enabled.");
        }
    }

    /// <summary>
    /// Passed on without checking SwitchToWebSocketForEvents.
    /// </summary>
    internal void UnregisterEventMessage(InstrumentInfo info, uint eventId)
    {
        connectionManager.UnregisterEventMessage(info, eventId);
    }

    internal void UnregisterAllEventMessages(InstrumentInfo info)
    {
        connectionManager.UnregisterAllEventMessages(info);
    }

    /// <summary>
    /// Only Id is read from the discovery JSON.
    /// </summary>
    private record DiscoverReply(string Id);

    /// <summary>
    /// onDcl defaults to false, which always gives Warning. Only the HttpRequestException handlers
    /// pass onDcl, so they are the only ones that can log at Error.
    /// </summary>
    private void LogError(Exception e, bool isBinaryCommand, string identifier, bool onDcl = false, bool isViaDcl = false)
    {
        var level = GetLogLevelForException(e, onDcl, isViaDcl);
        Logger.Log(level, e, "sending/receiving {Type} data to '{Identifier}' failed on {Source} via {Via}",
            isBinaryCommand ? "binary" : "xml", identifier, (onDcl ? "DCL" : "instrument"), isViaDcl ? "dcl" : "direct");
        return;
    }

    /// <summary>
    /// Replaces any running poll, so each identifier change triggers a fresh poll right away.
    /// FromAsync runs GetInstrumentInfos, and Catch reports any error through ErrorOccurred and
    /// completes empty. RepeatWhen then resubscribes UpdateInstrumentsInterval after each
    /// completion, so polling goes on after failures. A failed poll delivers no list, so the
    /// instrument map stays as it was.
    /// </summary>
    private void StartInstrumentUpdater(bool force = false)
    {
        // Outside Init, calls return here unless forced.
        if (!force && !IsRunning)
        {
            return;
        }

        subscription?.Dispose();

        subscription = Observable.FromAsync(x => GetInstrumentInfos())
            .Catch((Exception error) =>
            {
                ErrorOccurred?.Invoke(this, new DCLWrapperErrorEventArgs(error));
                return Observable.Empty<List<DCLInstrumentInfo>>();
            } )
            .RepeatWhen(x => x.Delay(Options.UpdateInstrumentsInterval))
            .Subscribe(items => { UpdateInstruments(items); });
    }

    /// <summary>
    /// Compares the poll result with the map by identifier. Map entries with no online match are
    /// removed, and online infos missing from the map are added. Offline entries count as absent.
    /// For example, map {A,B} and a result with A online, B offline and C online removes B and adds
    /// C. Exceptions are logged as critical and not rethrown to the subscription.
    /// </summary>
    private void UpdateInstruments(List<DCLInstrumentInfo> allInstrumentInfos)
    {
        try
        {
            var availableInstrumentIdentifier = allInstrumentInfos.Where(i => i.online).ToList();
            // A copied snapshot, so RemoveInstrument can change the map while the loop runs.
            var availableInstruments = instruments.Values.ToList();

            // remove unavailable
            foreach (var info in availableInstruments)
            {
                if (!availableInstrumentIdentifier.Any(i => i.GetIdentifier() == info.InstrumentInfo.Identifier))
                {
                    RemoveInstrument(info);
                }
            }

            // add new
            foreach (var info in availableInstrumentIdentifier)
            {
                if (!availableInstruments.Any(i => i.InstrumentInfo.Identifier == info.GetIdentifier()))
                {
                    AddInstrument(info.ToInstrumentInfo());
                }
            }
        }
        catch (Exception exception)
        {
            Logger.LogCritical(exception, "Failure in updating instruments.");
        }
    }

    /// <summary>
    /// Goes through RemoveInstrument, so InstrumentRemoved fires for each entry.
    /// </summary>
    private void ClearInstruments()
    {
        try
        {
            Logger.LogDebug("Clearing instruments.");
            instruments.Values.ToList().ForEach(RemoveInstrument);
        }
        catch (Exception exception)
        {
            Logger.LogError(exception, "Failure in clearing instruments.");
            throw;
        }
    }

    /// <summary>
    /// The hook and the event run only when TryRemove actually removed the entry, so removing an
    /// instrument that is already gone raises nothing.
    /// </summary>
    private void RemoveInstrument(DCLWrapperInstrumentInfo info)
    {
        Logger.LogDebug("remove instrument '{instrument}'", info);
        if (instruments.TryRemove(info.InstrumentInfo.Identifier, out var _))
        {
            OnInstrumentsRemoved(info.InstrumentInfo);
            InstrumentRemoved?.Invoke(this, new DCLWrapperInstrumentEventArgs(info.InstrumentInfo));
        }
    }

    /// <summary>
    /// TryAdd ignores an identifier that is already present, so a duplicate raises no hook or
    /// event.
    /// </summary>
    private void AddInstrument(DCLWrapperInstrumentInfo info)
    {
        Logger.LogDebug("add instrument '{instrument}'", info);
        if (instruments.TryAdd(info.InstrumentInfo.Identifier, info))
        {
            OnInstrumentsAdded(info.InstrumentInfo);
            InstrumentAdded?.Invoke(this, new DCLWrapperInstrumentEventArgs(info.InstrumentInfo));
        }
    }

    /// <summary>
    /// Requests each chunked status URI in turn and joins the JSON lists. Any non-success status,
    /// timeout or deserialization error throws and abandons the whole poll, which the updater
    /// reports through ErrorOccurred. ResponseHeadersRead lets the body be deserialized as a
    /// stream.
    /// </summary>
    private async Task<List<DCLInstrumentInfo>> GetInstrumentInfos()
    {
        var dclInstrumentInfos = new List<DCLInstrumentInfo>();

        foreach (var uri in GetUpdateUris())
        {
            if (uri is null)
            {
                return new List<DCLInstrumentInfo>();
            }

            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };
            // Property names match without regard to case, and the custom string converter is
            // registered for this deserialization.
            options.Converters.Add(new CustomJsonConverterString());

            using (var httpClient = CreateHttpClient(Options))
            {
                using (var response = await httpClient.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, new CancellationTokenSource(Options.Timeout).Token)
                           .ConfigureAwait(ContinueOnCapturedContext))
                {
                    response.EnsureSuccessStatusCode();

                    var result = await JsonSerializer.DeserializeAsync<List<DCLInstrumentInfo>>(await response
                            .Content.ReadAsStreamAsync(new CancellationTokenSource(Options.Timeout).Token)
                            .ConfigureAwait(ContinueOnCapturedContext), options, new CancellationTokenSource(Options.Timeout).Token)
                        .ConfigureAwait(ContinueOnCapturedContext);
                    dclInstrumentInfos.AddRange(result);
                }
            }
        }

        return dclInstrumentInfos;
    }

    /// <summary>
    /// Lazily yields one status URI for each chunk of at most 100 identifiers, so 250 identifiers
    /// give three URIs of 100, 100 and 50. Because this is an iterator, the DCLRequestUri check
    /// runs only on first enumeration. V3 builds v3/devices?id=a&amp;id=b, and the default builds
    /// status/device/a,b.
    /// </summary>
    private IEnumerable<string> GetUpdateUris()
    {
        if (string.IsNullOrWhiteSpace(Options.DCLRequestUri))
        {
            throw new ArgumentException("Invalid DCLRequestUri");
        }

        foreach (string[] array in InstrumentIdentifier.Chunk(100))
        {
            var uri = new StringBuilder();
            uri.Append(Options.GetRequestUriWithEndingSlash());
            if (Options.ApiVersion is DclApiVersion.V3)
            {
                uri.Append("v3/");
                uri.Append("devices?");

                // add ids as parameters
                var first = true;
                foreach (var id in array)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        uri.Append('&');
                    }

                    uri.Append("id=");
                    uri.Append(id);
                }
            }
            else if (Options.ApiVersion.GetValueOrDefault() == default)
            {
                // v1 is chosen only when DCLRequestUri equals this exact string. Any other base,
                // even the same one with a trailing slash, gets v2.
                uri.Append(Options.DCLRequestUri switch
                {
                    "https://api.gateway.example" => "v1/",
                    _ => "v2/"
                });
                uri.Append("status/device/");
                uri.Append(string.Join(',', array));
            }
            else
            {
                throw new ArgumentException($"Unknown ApiVersion {Options.ApiVersion}");
            }

            yield return uri.ToString();
        }
    }

    /// <summary>
    /// Appends v3/devices/ or v0/device/ to the base, then the ConnectionId, then
    /// /proxy/v1/command/. For example, V3 with connection id X and command 5 gives the base
    /// followed by v3/devices/X/proxy/v1/command/5. The XML call passes null, so its URI ends at
    /// the slash.
    /// </summary>
    private string GetCommandUri(DCLWrapperInstrumentInfo instrumentInfo, uint? commandId)
    {
        if (string.IsNullOrWhiteSpace(Options.DCLRequestUri))
        {
            throw new ArgumentException("Invalid DCLRequestUri");
        }

        var uri = new StringBuilder();
        uri.Append(Options.GetRequestUriWithEndingSlash());
        if (Options.ApiVersion is DclApiVersion.V3)
        {
            uri.Append("v3/devices/");
        }
        else if (Options.ApiVersion.GetValueOrDefault() == default)
        {
            uri.Append($"v0/device/");
        }
        else
        {
            throw new ArgumentException($"Unknown ApiVersion {Options.ApiVersion}");
        }

        uri.Append(instrumentInfo.ConnectionId);
        uri.Append($"/proxy/v1/command/");
        if (commandId.HasValue)
        {
            uri.Append(commandId.ToString());
        }

        return uri.ToString();
    }

    /// <summary>
    /// Stores the id with whitespace removed, so " A B" and "AB" are one entry. TryAdd makes a
    /// duplicate a no-op.
    /// </summary>
    private void DoAddInstrumentIdentifier(string id)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            throw new ArgumentException("Invalid DCL identifier.", nameof(id));
        }

        var value = RemoveWhitespace(id);
        instrumentIdentifier.TryAdd(value, value);
    }

    /// <summary>
    /// Applies the same normalization, so removal matches how the id was stored. Removing an
    /// unknown id does nothing.
    /// </summary>
    private void DoRemoveInstrumentIdentifier(string id)
    {
        if (string.IsNullOrWhiteSpace(id))
        {
            throw new ArgumentException("Invalid DCL identifier.", nameof(id));
        }

        var value = RemoveWhitespace(id);
        instrumentIdentifier.TryRemove(value, out _);
    }

    /// <summary>
    /// Looks up the identifier as given, with no whitespace removal, in the map filled by polling.
    /// The lookup is synchronous, and the Task only fits the async callers. An instrument that is
    /// not currently known online gets the wrong-identifier code.
    /// </summary>
    private Task<DCLWrapperInstrumentInfo> ForceInstrumentInfo(string identifier)
    {
        if (instruments.TryGetValue(identifier, out var info))
        {
            return Task.FromResult(info);
        }

        throw new LORVENEXCommunicationException(ReturnCodes.RCI_ERR_WRONGIDENT.Code);
    }
}
