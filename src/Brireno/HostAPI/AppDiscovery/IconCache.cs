using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.IO;

namespace Brireno.HostAPI.AppDiscovery;

internal partial class IconCache(string cachePath)
{
    /// <summary>
    /// The file starts with this value as an Int32; any other value makes TryLoad ignore the whole
    /// file rather than attempt to read it.
    /// </summary>
    private const int VERSION = 1; // Single version - no backwards compatibility
    /// <summary>
    /// Flag bits per entry record which icon blobs follow; the dark blob is written before the
    /// light one when both are set.
    /// </summary>
    private const uint FLAG_HAS_LIGHT_ICON = 1u;
    private const uint FLAG_HAS_DARK_ICON = 2u;

    // Frozen cache for zero-lock reads from is immutable, ultra-fast lookups
    private FrozenDictionary<Guid, IconStorage.Icon> _frozenCache = FrozenDictionary<Guid, IconStorage.Icon>.Empty;

    // ConcurrentDictionary only for newly added icons during current session
    private readonly ConcurrentDictionary<Guid, IconStorage.Icon> _pendingCache = new();

    /// <summary>
    /// Load icon cache from disk
    /// Uses Binary format for compact storage and fast loading
    /// </summary>
    public bool TryLoad()
    {
        // A missing file is the normal first-run case, so it returns false quietly, without a
        // warning.
        if (!File.Exists(cachePath))
        {
            return false;
        }

        try
        {
            // Reading the whole file at once means a truncated file surfaces as an
            // EndOfStreamException inside this try, and the catch turns it into an empty cache.
            using var stream = new MemoryStream(File.ReadAllBytes(cachePath));
            using var reader = new BinaryReader(stream);

            // Read and verify version
            var version = reader.ReadInt32();
            if (version != VERSION)
            {
                Serilog.Log.Warning("Icon cache version mismatch. Expected {Expected}, got {Actual}. Ignoring cache.", VERSION, version);
                return false;
            }

            // A corrupt or negative count throws here or in the Dictionary constructor, and the
            // catch handles it the same way.
            var count = reader.ReadInt32();
            var cache = new Dictionary<Guid, IconStorage.Icon>(count);

            // Stack allocate buffers for zero allocations
            Span<byte> guidBytes = stackalloc byte[16];

            for (var i = 0; i < count; i++)
            {
                // Read GUID directly into span - zero allocations
                reader.Read(guidBytes);
                // Each record is 16 GUID bytes, 4 flag bytes, then for each flagged icon an Int32
                // length and that many bytes. For example, flags 3 with lengths 100 and 200 take
                // 16+4+4+100+4+200 = 328 bytes.
                var guid = new Guid(guidBytes);

                // Read flags to determine which icons are present
                var flags = reader.ReadUInt32();

                // Read Dark icon if present
                byte[]? darkIcon = null;
                // The length field is consumed even when it is zero, so the reader stays aligned
                // with the next record.
                if ((flags & FLAG_HAS_DARK_ICON) != 0)
                {
                    var darkIconLength = reader.ReadInt32();
                    if (darkIconLength > 0)
                    {
                        darkIcon = reader.ReadBytes(darkIconLength);
                    }
                    else
                    {
                        Serilog.Log.Warning("Cache contains 0-length dark icon for {Guid}, skipping", guid);
                    }
                }

                // Read Light icon if present
                byte[]? lightIcon = null;
                if ((flags & FLAG_HAS_LIGHT_ICON) != 0)
                {
                    var lightIconLength = reader.ReadInt32();
                    if (lightIconLength > 0)
                    {
                        lightIcon = reader.ReadBytes(lightIconLength);
                    }
                    else
                    {
                        Serilog.Log.Warning("Cache contains 0-length light icon for {Guid}, skipping", guid);
                    }
                }

                // Only add if we have at least one valid icon
                if (darkIcon != null || lightIcon != null)
                {
                    // A duplicate GUID later in the file overwrites the earlier entry.
                    cache[guid] = new IconStorage.Icon(lightIcon: lightIcon, darkIcon: darkIcon);
                }
            }

            // Freeze the cache for fast, zero-lock reads
            _frozenCache = cache.ToFrozenDictionary();

            // This logs the record count from the header, which can be higher than the number
            // kept, because records with no usable icon are dropped.
            Serilog.Log.Information("Loaded {Count} icons from cache", count);
            return true;
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Failed to load icon cache from {Path}", cachePath);
            // This discards anything partly read, so a damaged file never yields a half-loaded
            // cache.
            _frozenCache = FrozenDictionary<Guid, IconStorage.Icon>.Empty;
            return false;
        }
    }

    /// <summary>
    /// Try to get icon from the loaded cache
    /// </summary>
    public bool TryGet(Guid guid, out byte[]? iconData)
    {
        // Check frozen cache
        if (_frozenCache.TryGetValue(guid, out var icon))
        {
            // PngData prefers the light icon and falls back to the dark one.
            iconData = icon.PngData;
            return iconData.Length > 0;
        }

        // Only the loaded snapshot is searched; icons added through Set are never returned here.
        iconData = null;
        return false;
    }

    /// <summary>
    /// Add icon to cache (will be persisted when Save is called)
    /// </summary>
    public void Set(Guid guid, IconStorage.Icon icon) => _pendingCache[guid] = icon;

    /// <summary>
    /// Gets the total number of cached icons (includes both frozen and pending caches)
    /// </summary>
    public int Count => _frozenCache.Count + _pendingCache.Count;
}
