/*
 * Declares the clipboard-history data shapes exchanged as JSON, with a source-generated serializer
 * context for them. A HostClipboardEntry records where a copy came from and holds a list of items,
 * and each item holds one or more representations of the same content, each tagged with a
 * ContentType and carrying raw bytes. The context pre-generates metadata for each of these types
 * and for both list types, so whole lists of entries or items can be serialized as top-level
 * values.
 */
using System.Text.Json.Serialization;

// ReSharper disable once CheckNamespace
namespace Brireno.HostAPI.ClipboardHistory.ClipboardData;

/* Handlers Specific */
[JsonSerializable(typeof(ContentType))]
[JsonSerializable(typeof(HostClipboardEntry))]
[JsonSerializable(typeof(HostClipboardEntryItem))]
[JsonSerializable(typeof(HostClipboardEntrySource))]
[JsonSerializable(typeof(HostClipboardItemRepresentation))]
[JsonSerializable(typeof(List<HostClipboardEntryItem>))]
[JsonSerializable(typeof(List<HostClipboardEntry>))]
public partial class HostClipboardDataSerializerContext : JsonSerializerContext;

/// <summary>
/// Members take implicit values 0 to 6 in declaration order, so inserting or reordering them
/// changes any numeric form already stored.
/// </summary>
public enum ContentType
{
    html,
    rtf,
    file,
    rawFilePath,
    directory,
    image,
    text
}

// Camel case to maintain consistency with the backend
#pragma warning disable CS8618,IDE1006
public class HostClipboardEntry(
    Guid firstItemUuid,
    DateTime copiedAt,
    HostClipboardEntrySource source,
    List<HostClipboardEntryItem> items)
{
    public Guid firstItemUuid { get; set; } = firstItemUuid;
    public DateTime copiedAt { get; } = copiedAt;
    public HostClipboardEntrySource source { get; } = source;
    public List<HostClipboardEntryItem> items { get; } = items;
}

public class HostClipboardEntrySource(string? name, int? identifier)
{
    public string? name { get; } = name;
    public int? identifier { get; } = identifier;
}

public class HostClipboardEntryItem(Guid uuid, string? bundleId, List<HostClipboardItemRepresentation> representations)
{
    public Guid uuid { get; } = uuid;
    public string? bundleId { get; } = bundleId;
    public List<HostClipboardItemRepresentation> representations { get; } = representations;
}

public class HostClipboardItemRepresentation(Guid uuid, ContentType type, byte[] contents, bool renderAsImage)
{
    public Guid uuid { get; } = uuid;
    public ContentType type { get; } = type;
    public byte[]? contents { get; } = contents;
    public bool renderAsImage { get; } = renderAsImage;
}
#pragma warning restore CS8618
