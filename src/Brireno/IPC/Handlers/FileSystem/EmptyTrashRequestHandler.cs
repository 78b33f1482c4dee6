/*
 * Empties the recycle bin with no confirmation prompt, progress UI or sound. It logs any failing
 * result, then tells the shell that the recycle bin folder changed.
 */
using Serilog;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class EmptyTrashRequestHandler : IEmptyTrashRequestHandler
{
    private const int E_UNEXPECTED = unchecked((int)0x8000FFFF);

    public static unsafe Task Handle(Source _)
    {
        int result = Windows.Win32.PInvoke.SHEmptyRecycleBin(Windows.Win32.Foundation.HWND.Null, null, Windows.Win32.PInvoke.SHERB_NOCONFIRMATION |
                                                                                           Windows.Win32.PInvoke.SHERB_NOPROGRESSUI |
                                                                                           Windows.Win32.PInvoke.SHERB_NOSOUND);
        // Zero and E_UNEXPECTED go unlogged; any other code is logged, yet the handler still
        // completes normally.
        if (result != 0 && result != E_UNEXPECTED)
        {
            Log.Error("Failed to empty the recycle bin with code: {Code}", result);
        }

        var pidl = Windows.Win32.PInvoke.ILCreateFromPath("shell:RecycleBinFolder");
        // Posted whatever the emptying returned, so shell views of the bin can refresh.
        Windows.Win32.PInvoke.SHChangeNotify(Windows.Win32.UI.Shell.SHCNE_ID.SHCNE_UPDATEDIR, Windows.Win32.UI.Shell.SHCNF_FLAGS.SHCNF_IDLIST, pidl, null);
        return Task.CompletedTask;
    }
}
