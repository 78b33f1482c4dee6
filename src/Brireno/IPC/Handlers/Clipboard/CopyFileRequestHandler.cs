/*
 * Puts one given file path on the clipboard for the copy-file request and completes at once.
 */
using static Brireno.HostAPI.ClipboardHistory.ClipboardData;

namespace Brireno.IPC.Handlers.Clipboard;

[IPCHandler]
internal partial class CopyFileRequestHandler : ICopyFileRequestHandler<CopyFileRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        // The text/uri-list MIME type is what GetFilePathsRequestHandler matches on, so paths
        // written here can be read back.
        NativeContext.SetClipboardTo(
            new PasteableEntry(PasteTarget.pasteboard, [
                new PasteableItem([
                    new PasteableRepresentation(input.path, ContentType.text, "text/uri-list")
                ])
            ]));
        return Task.CompletedTask;
    }
}
