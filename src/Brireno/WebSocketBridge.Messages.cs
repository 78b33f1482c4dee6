/*
 * Defines the JSON shapes for WebSocket messages: a bare type tag, and a client message that adds
 * protocols and a base64 url.
 */
using System.Net.WebSockets;
using System.Security.Authentication;
using System.Text.Json;
using System.Windows;

namespace Brireno;

public partial class WebSocketBridge
{
    public record struct WebSocketBaseMessage(string type);

    public record struct WebSocketClientMessage(string type, string[]? protocols, string? urlBase64);
}
