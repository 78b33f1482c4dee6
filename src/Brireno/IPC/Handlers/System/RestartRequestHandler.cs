/*
 * Reboots the machine at once. It enables the shutdown privilege, asks Windows for a forced
 * restart with a planned reason, and disables the privilege again whether or not the call
 * succeeded.
 */
using System.Runtime.InteropServices;
using Brireno.HostAPI;
using Serilog;
using Windows.Win32;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class RestartRequestHandler : IRestartRequestHandler
{
    public static unsafe Task Handle(Source _)
    {
        var hToken = WindowsShutdown.EnableShutdownPrivileges();
        if (hToken.IsInvalid) throw new Exception("Failed to restart");

        try
        {
            // The arguments select the local machine, no message, a zero-second timeout, forced
            // closing of apps, and a reboot afterwards.
            if (!PInvoke.InitiateSystemShutdownEx(null, null, 0, true, true, WindowsShutdown.PlannedReason))
            {
                Log.Error("Failed to reboot with error: {Win32Error}", Marshal.GetLastWin32Error());
                throw new Exception("Failed to restart");
            }
        }
        finally
        {
            // This runs in finally, so the privilege is dropped even when the restart call fails
            // and throws.
            WindowsShutdown.DisableShutdownPrivileges(hToken);
        }

        return Task.CompletedTask;
    }
}
