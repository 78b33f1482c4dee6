using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brireno.IPC.Payload;

/// <summary>
/// Encapsulates one or more JSON values (anything JSON can have on the root),
/// but keeps it in string form until needed. 
/// Useful when JSON values do not have a strongly typed definition, or can be many different types (e.g. input values for different IPC methods)
/// Does not need to be disposed.
/// </summary>
[JsonConverter(typeof(RawJsonConverter))]
public readonly struct RawJson
{
    // raw JSON text may be null
    private readonly string? _rawText;

    public RawJson(string? rawText) => _rawText = rawText;

    /// <summary>
    /// Deserializes the raw JSON text reader to C# classes.
    /// Always creates a new instance.
    /// </summary>
    public T? Deserialize<T>(JsonSerializerOptions? options = null)
    {
        // Null and empty text both deserialize to default rather than throwing on an empty string.
        if (!string.IsNullOrEmpty(_rawText))
        {
            return JsonSerializer.Deserialize<T>(_rawText, options);
        }

        return default;
    }

    public byte[] ToBytes()
    {
        if (!string.IsNullOrEmpty(_rawText))
        {
            return Encoding.UTF8.GetBytes(_rawText);
        }

        // Returns an empty array, never null, so callers can check Length alone.
        return Array.Empty<byte>();
    }

    public string? GetRawText() => _rawText;

    public static implicit operator RawJson(string json) => new(json);

    public bool IsEmpty => string.IsNullOrEmpty(_rawText);

    /// <summary>
    /// A null object gives a RawJson with null text, which the converter writes as JSON null.
    /// </summary>
    public static RawJson FromObject(object? obj, JsonSerializerOptions? options = null)
        => new(obj is null ? null : JsonSerializer.Serialize(obj, obj.GetType(), options ?? JsonSerializerEx.DefaultOptions));

    /// <summary>
    /// Null and zero-length input both give null text, matching IsEmpty.
    /// </summary>
    public static RawJson FromBytes(byte[]? bytes)
        => new(bytes is null || bytes.Length is 0 ? null : Encoding.UTF8.GetString(bytes));
}

/// <summary>
/// Does snapshotting of <see cref="System.Text.Json.Utf8JsonReader"/>.
/// This is a hack to enable using <see cref="System.Text.Json.Utf8JsonReader"/> to 
/// read arbitrary JSON into one single variable, that is not const sized (e.g. an array is not a single value on the reader).
/// </summary>
public class RawJsonConverter : JsonConverter<RawJson>
{
    /// <summary>
    /// Does the JSON snapshotting.
    /// Consumes the entire JSON value in one go, to skip re-parsing already read data from the reader.
    /// </summary>
    public override RawJson Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // A JSON null token maps to null text, so reading and then writing it gives back null.
        if (reader.TokenType is JsonTokenType.Null)
        {
            return new(null);
        }

        // Since Utf8JsonReader is a ref struct and therefore can't be used in async methods,
        // inspect the created JsonDocument instead to retrieve the raw JSON
        using JsonDocument json = JsonDocument.ParseValue(ref reader);
        JsonElement root = json.RootElement;

        // GetRawText copies the text out, so the string stays valid after the document is
        // disposed.
        return new(root.GetRawText());
    }

    /// <summary>
    /// Writes the existing JSON as is.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, RawJson value, JsonSerializerOptions options)
    {
        string? rawJson = value.GetRawText();
        if (rawJson is not null)
        {
            // Validation makes malformed stored text throw here instead of producing broken output
            // for the web view.
            writer.WriteRawValue(rawJson, skipInputValidation: false); // ensures JSON validity
        }
        else
        {
            // Only null text takes this branch; empty text goes to WriteRawValue and fails
            // validation there.
            writer.WriteNullValue();
        }
    }
}
