/*
 * Handles the clipboard clear request by clearing the native clipboard. Any failure is logged and
 * rethrown as a generic exception.
 */
using Serilog;

namespace Brireno.IPC.Handlers.Clipboard;

[IPCHandler]
internal class ClearPasteboardRequestHandler : IClearPasteboardRequestHandler
{
    public static Task Handle(Source _)
    {
        try
        {
            NativeContext.ClearClipboard();
            return Task.CompletedTask;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Clear pasteboard failed");
            // Callers get only this message, because the caught exception is not attached and its
            // details go only to the log.
            throw new Exception("Failed to clear pasteboard");
        }
    }
}
