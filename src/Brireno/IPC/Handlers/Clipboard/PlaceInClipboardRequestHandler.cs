/*
 * Handles a paste request by first normalizing the entry, then either placing it on the clipboard
 * or pasting it into the foreground app. The window and clipboard work runs through the app
 * dispatcher. Pasteboard entries that name an indexed application are rewritten to the real file
 * path before use.
 */
using System;
using System.Threading.Tasks;
using Brireno.HostAPI.AppDiscovery;
using Brireno.HostAPI.ClipboardHistory;
using Brireno.Utils;
using Serilog;

namespace Brireno.IPC.Handlers.Clipboard;

[IPCHandler]
internal class PlaceInPasteboardRequestHandler : IPlaceInClipboardRequestHandler<PlaceInPasteboardRequestHandler.Input>
{
    public static async Task Handle(Input input, Source _)
    {
        var entry = GetEntryOrApplicationPathEntry(input.entry);
        // A null flag is treated as false, so by default the window stays open and the pasteboard
        // is not overridden.
        var shouldCloseWindow = input.shouldCloseWindow ?? false;
        var overridePasteboard = input.overridePasteboard ?? false;

        Log.Debug("Got paste request to {Target}", entry.target);
        await App.Current.Dispatcher.InvokeAsyncFlatten(async () =>
        {
            try
            {
                // For the pasteboard target, the clipboard is set before the window is hidden.
                if (entry.target is PasteTarget.pasteboard)
                {
                    NativeContext.SetClipboardTo(entry);
                    if (shouldCloseWindow)
                        App.Current.BrirenoWindow.HideWindow();
                }
                else if (shouldCloseWindow)
                {
                    // Unlike the pasteboard branch, the window is hidden before the paste is sent
                    // to the foreground app.
                    App.Current.BrirenoWindow.HideWindow();
                    NativeContext.PasteInForegroundApp(entry, overridePasteboard);
                }
                else
                {
                    // With the window kept open, the paste runs without launcher focus.
                    await App.Current.BrirenoWindow.PerformActionUnfocused(() 
                            => NativeContext.PasteInForegroundApp(entry, overridePasteboard));
                }
            }
            catch (Exception exception)
            {
                Log.Error(exception, "Paste failed");
                // The original exception is only logged, so callers receive just the generic
                // "Failed to paste" message.
                throw new Exception("Failed to paste");
            }
        });
    }

    private static PasteableEntry GetEntryOrApplicationPathEntry(PasteableEntry entry)
    {
        // Only pasteboard entries are resolved; entries pasted into an app pass through unchanged.
        return entry.target == PasteTarget.pasteboard
            ? TryResolveApplicationPath(entry)
            : entry;
    }

    private static PasteableEntry TryResolveApplicationPath(PasteableEntry entry)
    {
        // Rewriting needs exactly one item with exactly one fileUrl representation whose content
        // starts with the index prefix. Any other shape is returned as is.
        if (entry.items.Length != 1) return entry;
        var pasteableItem = entry.items[0];
        if (pasteableItem.representations.Length != 1) return entry;
        var pasteableRepresentation = pasteableItem.representations[0];
        if (pasteableRepresentation.contentType != ClipboardData.ContentType.fileUrl) return entry;
        var content = pasteableRepresentation.content;
        if (!content.StartsWith(HostAPI.AppDiscovery.ApplicationId.IndexPathPrefix)) return entry;
            
        var path = App.Current.HostApi.AppDiscoveryService.GetPathFromIndex(content);
        // The nested with-expressions build new records that replace only the content, keeping
        // contentType and mimeType. The incoming entry is left unchanged.
        if (path != null) 
            return entry with { items = [pasteableItem with { representations = [pasteableRepresentation with { content = path }] }] };

        // When the index cannot be resolved, the unresolved entry is used as given.
        Log.Warning("GetPathFromIndex returned null");
        return entry;
    }

    internal sealed record Input(PasteableEntry entry, bool? shouldCloseWindow, bool? overridePasteboard);
}

internal sealed record PasteableEntry(PasteTarget target, PasteableItem[] items);

internal sealed record PasteableItem(PasteableRepresentation[] representations);

internal sealed record PasteableRepresentation(string content, ClipboardData.ContentType contentType, string mimeType);
