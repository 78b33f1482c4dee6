/*
 * Immutable records for one clipboard entry: the entry holds items, each item holds alternative
 * representations of its content, and it also carries categories and a source.
 */
namespace Brireno.HostAPI.ClipboardHistory;

internal class ClipboardData
{
    /// <summary>
    /// Positional lowercase parameters become lowercase properties, so callers replace the source
    /// with a with-expression on source.
    /// </summary>
    internal sealed record HostClipboardEntrySource(string name, string url, string host = "Windows");

    internal enum ContentType
    {
        text,
        blob,
        url,
        fileUrl
    }

    internal sealed record HostClipboardItemRepresentation(
        string content,
        ContentType contentType,
        string mimeType,
        bool isFileBackedContent
    );

    internal sealed record HostClipboardEntryItem(HostClipboardItemRepresentation[] representations);

    internal sealed record HostClipboardEntry(
        HostClipboardEntryItem[] items,
        string[] categories,
        HostClipboardEntrySource source
    );
}
