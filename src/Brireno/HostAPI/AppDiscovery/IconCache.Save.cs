using System.IO;

namespace Brireno.HostAPI.AppDiscovery;

internal partial class IconCache
{
    /// <summary>
    /// Writes the icons loaded from disk together with those added in this session, in the format
    /// TryLoad reads; a session icon replaces a loaded one with the same id. The file is written
    /// beside the cache first and then moved over it, so a failed save leaves the old file whole.
    /// </summary>
    public void Save()
    {
        var icons = new Dictionary<Guid, IconStorage.Icon>(_frozenCache);
        foreach (var (guid, icon) in _pendingCache)
        {
            icons[guid] = icon;
        }

        var tempPath = cachePath + ".tmp";
        try
        {
            if (Path.GetDirectoryName(cachePath) is { Length: > 0 } directory)
            {
                Directory.CreateDirectory(directory);
            }

            using (var stream = File.Create(tempPath))
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(VERSION);
                writer.Write(icons.Count);

                Span<byte> guidBytes = stackalloc byte[16];
                foreach (var (guid, icon) in icons)
                {
                    guid.TryWriteBytes(guidBytes);
                    writer.Write(guidBytes);

                    var flags = (icon.DarkIcon != null ? FLAG_HAS_DARK_ICON : 0) | (icon.LightIcon != null ? FLAG_HAS_LIGHT_ICON : 0);
                    writer.Write(flags);

                    // Dark first, as TryLoad reads it.
                    if (icon.DarkIcon != null)
                    {
                        writer.Write(icon.DarkIcon.Length);
                        writer.Write(icon.DarkIcon);
                    }

                    if (icon.LightIcon != null)
                    {
                        writer.Write(icon.LightIcon.Length);
                        writer.Write(icon.LightIcon);
                    }
                }
            }

            File.Move(tempPath, cachePath, overwrite: true);
            Serilog.Log.Information("Saved {Count} icons to cache", icons.Count);
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Failed to save icon cache to {Path}", cachePath);
            try
            {
                File.Delete(tempPath);
            }
            catch
            {
                // The temporary file is left behind; the next save overwrites it.
            }
        }
    }
}
