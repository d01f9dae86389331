/*
 * Tests DCLConnectionManager against a port nothing listens on and against a local HttpListener
 * that plays the DCL side of the websocket. FreePort asks the OS for a free loopback port and
 * releases it, so either nothing listens there or the test's own HttpListener binds it. In the
 * error test the server task accepts the "lorvenex3" subprotocol, reads the one request, answers
 * with a hand-built error frame and then waits on another receive, which keeps the socket open
 * until the manager's connections are cleared.
 */
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments;
using Lorvenex.Instruments.Core.Wrapper;
using Xunit;

namespace Lorvenex.Tests
{
    /// <summary>
    /// Lorvenex.Instruments.DCL's DCL websocket: DCLConnectionManager binds an instrument to a websocket while it has
    /// events registered, and DCLWrapperWebsocket matches the replies to the pending requests.
    /// </summary>
    public class DCLWebsocketTests
    {
        private static int FreePort()
        {
            // Port 0 makes the OS pick a free port, which is read back from the bound endpoint
            // before the listener is stopped again.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Both tests use the identifier "DCL:1234", which is the key RequiresWebsocket is later
        /// queried with.
        /// </summary>
        private static InstrumentEntry Entry() =>
            new InstrumentEntry(new InstrumentInfo { Identifier = "DCL:1234", SerialNumber = "1234" }, "dcl");

        [Fact]
        public void FailedConnectLeavesNoWebsocketBound()
        {
            var manager = new DCLConnectionManager(new DCLWrapperOptions { DCLRequestUri = $"https://127.0.0.1:{FreePort()}", ApiVersion = DclApiVersion.V3, Timeout = TimeSpan.FromSeconds(10) });

            // Registering an event makes the manager open a websocket at once, so with no listener
            // on the port the call throws.
            Assert.ThrowsAny<Exception>(() => manager.RegisterEventMessage(Entry(), 0x80000005u));

            // The failed connect must not leave a half-open websocket recorded for the instrument.
            Assert.False(manager.RequiresWebsocket("DCL:1234", out _));
        }

        [Fact]
        public async Task ErrorReplyFailsThePendingRequest()
        {
            var port = FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var server = Task.Run(async () =>
            {
                var context = await listener.GetContextAsync();
                var socket = (await context.AcceptWebSocketAsync("lorvenex3")).WebSocket;
                await socket.ReceiveAsync(new byte[1024], CancellationToken.None);
                // The error reply carries command id 3 (HasErrorFlag), not the id of the request.
                var reply = DCLWrapperProtocolData.CreateLorvenex3Message(Array.Empty<byte>(), 3u, 0u, false);
                // Header byte 4 is set to 5, the value later asserted as the exception's
                // ErrorCode.
                reply[4] = 5;
                // The header changed after CreateLorvenex3Message built the frame, so its CRC is
                // recomputed over the 32 header bytes and stored high byte first at 32 and 33;
                // with no data the frame is 34 bytes.
                var crc = CrcUtil.Crc16XModem(reply.Take(32));
                reply[32] = (byte)(crc >> 8);
                reply[33] = (byte)(crc & 0xFF);
                // Header and CRC go out as two websocket messages, so the client has to join one
                // frame across separate receives.
                await socket.SendAsync(reply.AsMemory(0, 32), WebSocketMessageType.Binary, true, CancellationToken.None);
                await socket.SendAsync(reply.AsMemory(32, 2), WebSocketMessageType.Binary, true, CancellationToken.None);
                await socket.ReceiveAsync(new byte[1024], CancellationToken.None);
            });
            var manager = new DCLConnectionManager(new DCLWrapperOptions { DCLRequestUri = $"ws://127.0.0.1:{port}", ApiVersion = DclApiVersion.V3, Timeout = TimeSpan.FromSeconds(5) });
            manager.RegisterEventMessage(Entry(), 0x80000005u);
            Assert.True(manager.RequiresWebsocket("DCL:1234", out var websocket));

            // The request uses command 0x55 and destination 17, neither of which the error reply
            // repeats.
            var error = await Assert.ThrowsAnyAsync<Exception>(() => websocket.SendReceiveBinaryAsync(0x55u, new byte[] { 1 }, 17u));

            Assert.Equal(5, Assert.IsType<LORVENEXCommunicationException>(error).ErrorCode);
            // Drops the websocket bound by RegisterEventMessage, which also ends the server task's
            // last receive.
            manager.ClearConnections();
        }
    }
}
