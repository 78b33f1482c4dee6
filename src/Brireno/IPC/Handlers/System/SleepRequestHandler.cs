/*
 * Puts the machine to sleep instead of hibernating. It forces the suspend and disables wake
 * events.
 */
using System.Runtime.InteropServices;
using Serilog;
using Windows.Win32;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class SleepRequestHandler : ISleepRequestHandler
{
    public static Task Handle(Source _)
    {
        if (!PInvoke.SetSuspendState(false, true, true))
        {
            var error = Marshal.GetLastWin32Error();
            // The Win32 error code goes into both the log and the exception message.
            Log.Error("Failed to sleep. Error: {Error}", error);
            throw new Exception($"Failed to sleep. Error: {error}");
        }

        return Task.CompletedTask;
    }
}
