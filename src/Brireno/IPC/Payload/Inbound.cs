/*
 * Turns inbound IPC JSON messages into typed records. Requests carry an id, a method, an optional
 * timeout, a host-or-backend destination and raw JSON data. Responses and notifications share one
 * base type. The nested converter picks the subtype from which of the id, method and error
 * properties are present, and writing hands the value back to the serializer by its runtime type.
 */
#pragma warning disable CS8981 // Type names only containing lower-cased ascii characters may be reserved for the language.

using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brireno.IPC.Payload
{
    internal record Inbound
    {
        internal sealed record Request(string Id, string Method, uint? Timeout, Request.Destination destination, RawJson Data)
        {
            internal enum Destination { Host, Backend }
        }

        internal record ResponseOrNotification;

        internal record Response(string Id) : ResponseOrNotification
        {
            internal sealed record ErrorContent(string Id, ErrorValue Error) : Response(Id);

            internal sealed record DataContent(string Id, RawJson Data) : Response(Id);
        }

        internal sealed record Notification(string Method, RawJson Data) : ResponseOrNotification;

        internal sealed class ResponseOrNotificationJsonConverter : JsonConverter<ResponseOrNotification>
        {
            public override ResponseOrNotification Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                // The whole value is buffered so its properties can be probed in any order, and
                // the data and error text are copied out as strings before the document is
                // disposed.
                using (var document = JsonDocument.ParseValue(ref reader))
                {
                    var root = document.RootElement;

                    bool hasId = root.TryGetProperty("id", out var idElement);
                    bool hasMethod = root.TryGetProperty("method", out var methodElement);
                    bool hasError = root.TryGetProperty("error", out var errorElement);

                    switch (hasId, hasMethod, hasError)
                    {
                        // A method without an id is a notification whether or not error is
                        // present, e.g. {"method":"ready"}.
                        case (false, true, _):
                        {
                            return new Notification(methodElement.GetString() ?? string.Empty, new(root.TryGetProperty("data", out var dataElement) ? dataElement.GetRawText() : null));
                        }

                        // An id with neither method nor error, e.g. {"id":"7","data":{}}, becomes
                        // a data response, and a missing data property is passed on as null.
                        case (true, false, false):
                        {
                            string? id = idElement.GetString();
                            return new Response.DataContent(id ?? string.Empty, new(root.TryGetProperty("data", out var dataElement) ? dataElement.GetRawText() : null));
                        }

                        // Every other shape, such as an id with an error or an id with a method,
                        // is read as an error response.
                        default:
                        {
                            string? id = idElement.GetString();
                            // A string error keeps its unquoted text, any other JSON value is kept
                            // as raw JSON, and an absent error becomes empty.
                            string? error = root.TryGetProperty("error", out var errorElementVal) ? (errorElementVal.ValueKind != JsonValueKind.String ? errorElementVal.GetRawText() : (errorElementVal.GetString() ?? string.Empty)) : string.Empty;
                            return new Response.ErrorContent(id ?? string.Empty, new(error ?? string.Empty, 4242));
                        }
                    }
                }
            }

            public override void Write(Utf8JsonWriter writer, ResponseOrNotification value, JsonSerializerOptions options)
            {
                // Passing the runtime type writes the subtype's own properties rather than those
                // of the property-less base record.
                JsonSerializer.Serialize(writer, value, value.GetType(), options);
            }
        }
    }
}

#pragma warning restore CS8981
