/*
 * Reads the clipboard and returns, in clipboard order, the content of every non-empty
 * representation tagged text/uri-list across all items.
 */
using static Brireno.HostAPI.ClipboardHistory.ClipboardData;
using Serilog;

namespace Brireno.IPC.Handlers.Clipboard;

[IPCHandler]
internal class GetFilePathsRequestHandler : IGetFilePathsRequestHandler<string[]>
{
    public static Task<string[]> Handle(Source _)
    {
        try
        {
            var clipboardContent = NativeContext.GetClipboardContent();
            // A null clipboard or null item list yields an empty array, not an error.
            if (clipboardContent?.items is null)
            {
                return Task.FromResult(Array.Empty<string>());
            }

            List<string> filePaths = [];
            foreach (var item in clipboardContent.items)
            {
                foreach (var representation in item.representations)
                {
                    // This is an exact, case-sensitive match, and each match adds its whole
                    // content as one entry without splitting lines.
                    if (representation.mimeType == "text/uri-list" &&
                        !string.IsNullOrEmpty(representation.content))
                    {
                        filePaths.Add(representation.content);
                    }
                }
            }

            return Task.FromResult(filePaths.ToArray());
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to get file paths from clipboard");
            // The caller sees only this message, while the exception details are logged.
            throw new Exception("Failed to get file paths from clipboard");
        }
    }
}
