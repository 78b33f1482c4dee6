using System.IO;

namespace Brireno.Utils;

static class EmbeddedResources
{
	/// <summary>
	/// Contents of the resource embedded as "Brireno.{name}", e.g. name
	/// "SystemSettingsIcons.ic_fluent_wifi_1_24_filled.svg"; null when there is none.
	/// </summary>
	static internal async Task<byte[]?> GetBytesAsync(string name)
	{
		using var stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream($"Brireno.{name}");
		if (stream == null)
		{
			return null;
		}

		using var memory = new MemoryStream();
		await stream.CopyToAsync(memory);
		return memory.ToArray();
	}
}
