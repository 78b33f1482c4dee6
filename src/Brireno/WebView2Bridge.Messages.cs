/*
 * Defines a message carrying a numeric id, plus WebSocket success and error responses keyed by
 * websocket id.
 */
using System.Text;
using System.Text.Json;
using System.Windows;
using Encoding = System.Text.Encoding;

namespace Brireno;

public partial class WebView2Bridge
{
    public record struct WebViewMessage(int id);

    public record struct WebSocketSuccessResponse(string websocketId, JsonElement message);

    public record struct WebSocketErrorResponse(string websocketId, string error);
}
