/*
 * Puts the two most recently created log files of the current flavour on the clipboard as file URI
 * entries, so they can be pasted elsewhere.
 */
using System.IO;

namespace Brireno.IPC.Handlers.Brireno;

using Clipboard;
using HostAPI.ClipboardHistory;

[IPCHandler]
internal class CopyLogFilesRequestHandler : ICopyLogFilesRequestHandler
{
    public static Task Handle(Source _)
    {
        var logsDirectory = new DirectoryInfo(Utils.Paths.BrirenoLogs);

        // our own log is the latest, take the last two ones
        PasteableItem[] filesToCopy = logsDirectory.EnumerateFiles($"Brireno-{Flavour.Current}-20*.log")
            .OrderByDescending(info => info.CreationTime)
            .Take(2)
            .Select(file => new PasteableItem([
                new PasteableRepresentation(file.FullName, ClipboardData.ContentType.text, "text/uri-list")
            ]))
            .ToArray();

        // With fewer than two matching files only those are copied, and with none the entry holds
        // no items.
        NativeContext.SetClipboardTo(new PasteableEntry(PasteTarget.pasteboard, filesToCopy));

        return Task.CompletedTask;
    }
}
