/*
 * Lets a string property carry raw JSON. Reading captures the value's JSON text verbatim, whether
 * object, array, number or string. Writing emits the string unquoted, as JSON.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brireno.Utils;

sealed class RawJsonStringConverter : JsonConverter<string>
{
	public override string? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		using var jsonDoc = JsonDocument.ParseValue(ref reader);
		var root = jsonDoc.RootElement;
		return root.GetRawText();
	}

	public override void Write(Utf8JsonWriter writer, string? value, JsonSerializerOptions options)
	{
		// Null or empty strings become JSON null. Any other text must be valid JSON, or
		// WriteRawValue throws.
		if (string.IsNullOrEmpty(value))
		{
			writer.WriteNullValue();
			return;
		}

		writer.WriteRawValue(value, skipInputValidation: false);
	}
}
