/*
 * Opens the Recycle Bin by handing the shell:RecycleBinFolder name to the native shell-execute
 * binding with the open operation, logging any exception instead of passing it on.
 */
using Brireno.IPC;
using CsBindgen;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class OpenTrashRequestHandler : IOpenTrashRequestHandler
{
    public static Task Handle(Source source)
    {
        RevealWithExplorerProcessArgument("shell:RecycleBinFolder");

        // The returned task is always already completed, so callers never observe a failure from
        // the shell call.
        return Task.CompletedTask;
    }

    private static void RevealWithExplorerProcessArgument(string processArgument)
    {
        try
        {
            NativeMethods.ShellExecute(processArgument, null, NativeMethods.ShellExecuteOp.open);
        }
        catch (Exception e)
        {
            Serilog.Log.Error(e, "An error occurred while revealing the path");
        }
    }
}
