/*
 * Moves one path to the Recycle Bin through SHFileOperation. The path is pinned as a
 * null-terminated list, a delete operation carrying undo and no-UI flags is built around it, and a
 * nonzero result is logged and thrown. All of this happens synchronously before a completed task
 * is returned.
 */
using Brireno.IPC;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Shell;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class PlaceInTrashRequestHandler : IPlaceInTrashRequestHandler<PlaceInTrashRequestHandler.Input>
{
    private const uint FO_DELETE = 0x3;
    private const int FOF_SILENT = 0x4;
    private const int FOF_NOCONFIRMATION = 0x10;
    private const int FOF_ALLOWUNDO = 0x40;
    private const int FOF_NOERRORUI = 0x400;

    public static Task Handle(Input input, Source source)
    {
        unsafe
        {
            // pFrom is a list of strings that must end with two null characters, and the pointer
            // is only valid inside this fixed block, so the call stays inside it.
            fixed (char* from = input.path + "\0\0")
            {
                // FOF_ALLOWUNDO makes the delete go to the Recycle Bin instead of being permanent,
                // while the other flags hide confirmation, progress and error dialogs.
                var fileOperation = new SHFILEOPSTRUCTW
                {
                    wFunc = FO_DELETE,
                    pFrom = new PCZZWSTR(from),
                    fFlags = FOF_ALLOWUNDO
                             | FOF_NOCONFIRMATION
                             | FOF_SILENT
                             | FOF_NOERRORUI
                };

                var result = PInvoke.SHFileOperation(ref fileOperation);
                // A nonzero return means the operation failed; the code is logged and the request
                // faults.
                if (result != 0)
                {
                    Serilog.Log.Error("Failed to move file to recycle bin with error {Error}", result);
                    throw new Exception("Failed to move file to recycle bin");
                }
            }
        }

        return Task.CompletedTask;
    }

    internal sealed record Input(string path);
}
