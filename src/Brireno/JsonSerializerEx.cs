/*
 * Shared System.Text.Json options. Types resolve through the source-generated JsonContext, the
 * listed enums are written as strings, null properties are dropped when writing, and names are
 * camelCased.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Brireno.HostAPI.ClipboardHistory;
using Brireno.IPC.Handlers.Applications;
using Brireno.IPC.Handlers.Clipboard;
using static Brireno.IPC.Payload.Inbound;
using static Brireno.IPC.Payload.Inbound.Request;

namespace Brireno;

static class JsonSerializerEx
{
	/// <summary>
	/// One static instance is reused everywhere, and the library locks options once they are first
	/// used.
	/// </summary>
	internal static readonly JsonSerializerOptions DefaultOptions = new()
	{
		TypeInfoResolver = JsonContext.Default,
		Converters =
		{
			new JsonStringEnumConverter<WebViewWindowAppearance>(),
			new JsonStringEnumConverter<ClipboardData.ContentType>(),
			new JsonStringEnumConverter<PasteTarget>(),
			new JsonStringEnumConverter<ExcludeType>(),
			new JsonStringEnumConverter<Destination>(),
			new ResponseOrNotificationJsonConverter(),
		},
		DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
		PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
	};
}
