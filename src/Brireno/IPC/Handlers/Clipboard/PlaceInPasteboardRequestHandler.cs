/*
 * Defines the pasteboard request and its JSON shapes. Each entry may hold a data-transfer item of
 * text, files and extra string data, representations pairing a uti with its content, and paste
 * targets. Every array may be null, including the content list itself.
 */
using System.Text.Json;
using System.Windows;
using Microsoft.Win32;
using Path = System.IO.Path;

namespace Brireno.IPC.Handlers.Clipboard;

public class PlaceInPasteboardRequestHandler
{
    public record Input(PasteableEntry[]? content);
}

[JsonSerializable(typeof(PasteableEntry))]
[JsonSerializable(typeof(PasteableItem))]
[JsonSerializable(typeof(PasteableRepresentation))]
[JsonSerializable(typeof(PasteTarget))]
public partial class PasteableClipboardJsonContext : JsonSerializerContext;

public record PasteableEntry(PasteableItem? dataTransferItem, PasteableRepresentation[]? representations, PasteTarget[]? pasteTargets);

public record PasteableItem(Dictionary<string, string>? additionalData, string? text, string[]? files);

public record PasteableRepresentation(string uti, string content);

public enum PasteTarget
{
    Files
}
