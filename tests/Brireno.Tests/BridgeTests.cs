using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Brireno.IPC;
using Xunit;

namespace Brireno.Tests;

/// <summary>
/// WebSocketBridge (the legacy backend's channel) against a WebSocket server the test runs on
/// 127.0.0.1, speaking the backend's envelopes {id, method, data} / {id, data} / {id, error}.
/// </summary>
public class BridgeTests
{
    /// <summary>
    /// Accepts one connection on a free loopback port and completes the WebSocket handshake.
    /// </summary>
    internal static async Task<(ClientWebSocket Client, WebSocket Server)> Open()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;

        var client = new ClientWebSocket();
        var connecting = client.ConnectAsync(new Uri($"ws://127.0.0.1:{port}/"), CancellationToken.None);

        var stream = (await listener.AcceptTcpClientAsync()).GetStream();
        listener.Stop();
        var request = new StringBuilder();
        var buffer = new byte[1];
        while (!request.ToString().EndsWith("\r\n\r\n") && await stream.ReadAsync(buffer) == 1)
            request.Append((char)buffer[0]);
        var key = request.ToString().Split("\r\n").First(l => l.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))[18..].Trim();
        var accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
        await stream.WriteAsync(Encoding.ASCII.GetBytes(
            $"HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: {accept}\r\n\r\n"));
        var server = WebSocket.CreateFromStream(stream, new WebSocketCreationOptions { IsServer = true });

        await connecting;
        return (client, server);
    }

    private static async Task<(WebSocketBridge Bridge, WebSocket Server)> Connect()
    {
        var (client, server) = await Open();
        return (new WebSocketBridge(client), server);
    }

    private static async Task<JsonElement> Receive(WebSocket server)
    {
        var buffer = new byte[64 * 1024];
        var result = await server.ReceiveAsync(buffer, new CancellationTokenSource(TimeSpan.FromSeconds(10)).Token);
        return JsonDocument.Parse(buffer.AsMemory(0, result.Count)).RootElement;
    }

    private static Task Send(WebSocket server, string json) =>
        server.SendAsync(Encoding.UTF8.GetBytes(json), WebSocketMessageType.Text, true, CancellationToken.None);

    [Fact]
    public async Task Request_GetsTheDataTheBackendAnswersWith()
    {
        var (bridge, server) = await Connect();

        var pending = bridge.Request<Client.Auth.GetUserOutput>("auth.getUser", new Client.System.DeepLinkInput("brireno://x"));
        var request = await Receive(server);
        Assert.Equal("auth.getUser", request.GetProperty("method").GetString());
        Assert.Equal("brireno://x", request.GetProperty("data").GetProperty("url").GetString());
        await Send(server, $$$"""{"id":"{{{request.GetProperty("id").GetString()}}}","data":{"id":"user-1"}}""");

        Assert.Equal("user-1", (await pending)!.id);
        bridge.StopListening();
    }

    [Fact]
    public async Task Request_ThrowsTheErrorTheBackendAnswersWith()
    {
        var (bridge, server) = await Connect();

        var pending = bridge.Request("hotkey.getAll");
        var request = await Receive(server);
        await Send(server, $$$"""{"id":"{{{request.GetProperty("id").GetString()}}}","error":{"message":"no hotkeys","code":404}}""");

        var error = await Assert.ThrowsAnyAsync<Exception>(() => pending);
        Assert.Contains("no hotkeys", error.Message);
        Assert.Contains("404", error.Message);
        bridge.StopListening();
    }

    [Fact]
    public async Task BackendRequest_ReachesTheRegisteredHandlerAndGetsItsReply()
    {
        var (bridge, server) = await Connect();

        await Send(server, """{"id":"b-1","method":"brireno.getRecentLogs"}""");
        var reply = await Receive(server);

        Assert.Equal("b-1", reply.GetProperty("id").GetString());
        Assert.False(reply.TryGetProperty("error", out _));
        Assert.Equal(JsonValueKind.Array, reply.GetProperty("data").ValueKind);
        bridge.StopListening();
    }

    [Fact]
    public async Task BackendRequest_ForAnUnknownMethod_GetsAnError()
    {
        var (bridge, server) = await Connect();

        await Send(server, """{"id":"b-2","method":"nothing.here"}""");
        var reply = await Receive(server);

        Assert.Equal("b-2", reply.GetProperty("id").GetString());
        Assert.Equal(500, reply.GetProperty("error").GetProperty("code").GetInt32());
        Assert.Contains("nothing.here", reply.GetProperty("error").GetProperty("message").GetString());
        bridge.StopListening();
    }
}
