using System.Net.Http;
using System.Security.Cryptography.X509Certificates;

namespace Lorvenex.Instruments;

public interface IDCLWebSocketFactory
{
    /// <summary>
    /// Async, so an implementation can await its own setup before returning the socket.
    /// </summary>
    Task<System.Net.WebSockets.ClientWebSocket> CreateClientWebSocket();
}

/// <summary>
/// Configuration options for <see cref="DCLWrapper"/>.
/// </summary>
public class DCLWrapperOptions
{
    /// <summary>
    /// An interval in which instruments from all server are updated or new instruments are added to the list of instruments.
    /// </summary>
    public TimeSpan UpdateInstrumentsInterval { get; set; } =
        TimeSpan.FromSeconds(5);

    /// <summary>
    /// The base request URI of the DCL. Defaults to the global available DCL server.
    /// </summary>
    /// <remarks>
    /// This property cannot be null or empty.
    /// </remarks>
    public string DCLRequestUri { get; set; } = "https://api.dcl.example";

    /// <summary>
    /// After this timeout is reached, an exception will be thrown.
    /// </summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(90);

    public override string ToString()
    {
        // Doubled braces print as literal braces in the interpolated text.
        var s = $"{GetType()} {{UpdateInstrumentsInterval={UpdateInstrumentsInterval}}}";
        s += $", {{DCLRequestUri={DCLRequestUri}}}/{{{ApiVersion?.ToString() ?? string.Empty}}}";
        return s;
    }

    internal string GetRequestUriWithEndingSlash()
    {
        return !DCLRequestUri.EndsWith("/") ? DCLRequestUri + "/" : DCLRequestUri;
    }

    /// <summary>
    /// Allow to select the dcl api version to use if multiple are available on the server.
    /// </summary>
    /// <remarks>
    /// This is in a preview state and may change in the future.
    /// </remarks>
    public DclApiVersion? ApiVersion { get; set; }

    /// <summary>
    /// Provide an HTTP client factory for the DCL.
    /// </summary>
    /// <remarks>
    /// Currently, the only requirement is that it allows to supply a client certificate.
    /// If you do not need certificates/mTLS you can omit this.
    /// </remarks>
    public IHttpClientFactory? HttpClientFactory { get; set; }

    public IDCLWebSocketFactory? ClientWebSocketFactory { get; set; }

    /// <summary>
    /// Provide a client certificate used for authentication.
    /// </summary>
    /// <remarks>
    /// Currently, the only requirement is that it allows to supply a client certificate.
    /// If you do not need certificates/mTLS you can omit this.
    /// If you do not provide a HttpClientFactory this property will do nothing.
    /// </remarks>
    public X509Certificate2? AccessCertificate { get; set; }

    /// <summary>
    /// Set this to true if a proxy is used and the proxy requires default authentication.
    /// </summary>
    public bool UseDefaultProxyAuthentication { get; set; }

    /// <summary>
    /// Switch event subscription to websockets if available.
    /// </summary>
    /// <remarks>
    /// The support depends on the dcl version and is not guaranteed.
    /// This is not recommended for lorvenex instruments and WiFi network and may cause stability issues.
    /// </remarks>
    public bool SwitchToWebSocketForEvents { get; set; }
}
