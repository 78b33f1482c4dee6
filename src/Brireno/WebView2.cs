/*
 * Defines the window appearance flags for the web view and registers them in the shared
 * source-generated JsonContext. The same context also covers the WebView2 and WebSocket bridge
 * message records, log event arrays and string dictionaries. The three appearance flags are
 * required init properties, so any object initializer must set each one.
 */
using System.IO;
using System.Text;
using System.Text.Json;
using System.Web;
using System.Windows;
using Serilog;
using Path = System.IO.Path;
using File = System.IO.File;
using Encoding = System.Text.Encoding;

namespace Brireno;

public struct WebViewWindowAppearance
{
    public required bool Rounded { get; init; }
    public required bool RemovePadding { get; init; }
    public required bool ResizeObserver { get; init; }
}

[JsonSerializable(typeof(WebViewWindowAppearance))]
[JsonSerializable(typeof(LogEventData[]))]
[JsonSerializable(typeof(Dictionary<string, string>))]
    [JsonSerializable(typeof(WebView2Bridge.WebViewMessage))]
[JsonSerializable(typeof(WebView2Bridge.WebSocketSuccessResponse))]
[JsonSerializable(typeof(WebView2Bridge.WebSocketErrorResponse))]
[JsonSerializable(typeof(WebView2Bridge.RecordKeyboardEventParams))]
[JsonSerializable(typeof(WebView2Bridge.HandleOAuthCallbackParams))]
    [JsonSerializable(typeof(WebSocketBridge.WebSocketClientMessage))]
    [JsonSerializable(typeof(WebSocketBridge.WebSocketBaseMessage))]
internal partial class JsonContext : JsonSerializerContext;
