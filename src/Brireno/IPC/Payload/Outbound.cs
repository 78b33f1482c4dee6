/*
 * Defines the outbound message shapes (request, response with error or data content, notification)
 * and turns them into JSON by their runtime type. Response serialization catches a failure and
 * sends an error response with the same Id instead.
 */
using System;
using System.Text.Json;
using Serilog;

namespace Brireno.IPC.Payload;

internal record Outbound
{
    internal sealed record Request(string Id, string Method, RawJson Data) : Outbound;

    internal record Response(string Id) : Outbound
    {
        internal string SerializedOrErrorContent(string method, WebViewIdentifier identifier)
        {
            try
            {
                return Serialize(method, identifier);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to serialize response for '{Method}' on webview {Identifier}", method, identifier.ToString());
                // The fallback goes through Serialize again, so if it also fails, that exception
                // reaches the caller.
                return new ErrorContent(Id, "Failed to serialize response").Serialize(method, identifier);
            }
        }

        internal sealed record ErrorContent(string Id, string Error) : Response(Id);
        internal sealed record DataContent(string Id, RawJson Data) : Response(Id);
    }

    internal sealed record Notification(string Method, RawJson Data) : Outbound;

    internal string Serialize(string method, WebViewIdentifier identifier)
    {
        try
        {
            // Passing GetType() makes the serializer write the derived record's own properties
            // rather than only the base type's.
            return JsonSerializer.Serialize(this, GetType(), JsonSerializerEx.DefaultOptions);
        }
        catch (Exception serializeEx)
        {
            Log.Error(serializeEx, "Failed to serialize payload for {Method} for webview {WebView}", method, identifier);
            throw new Exception("Failed to serialize payload for webview " + identifier);
        }
    }
}

internal sealed record ErrorValue(string Message, int Code);
