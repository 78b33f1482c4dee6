/*
 * Opens an existing file with the shell's "open" verb. Any failure is logged and rethrown with the
 * path in the message.
 */
using Brireno.Utils;
using Serilog;
using CsBindgen;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class ToggleQuickLookPreviewRequestHandler : IToggleQuickLookPreviewRequestHandler<ToggleQuickLookPreviewRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        try
        {
            // File.Exists is false for directories and missing files, so only existing regular
            // files reach the shell call.
            if (!global::System.IO.File.Exists(input.path)) throw new global::System.IO.FileNotFoundException("File not found: " + input.path);
            NativeMethods.ShellExecute(input.path, null, NativeMethods.ShellExecuteOp.open);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to open file with: {Path}", input.path);
            // The original exception is kept as the inner exception, including the file-not-found
            // one thrown above.
            throw new Exception("Failed to open file with: " + input.path, ex);
        }

        return Task.CompletedTask;
    }

    internal sealed record Input(string path);
}
