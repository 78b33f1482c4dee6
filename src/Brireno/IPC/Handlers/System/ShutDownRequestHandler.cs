/*
 * Powers the machine off at once. It follows the same privilege enable, call, disable sequence as
 * restart, but with the reboot flag set to false.
 */
using System.Runtime.InteropServices;
using Brireno.HostAPI;
using Serilog;
using Windows.Win32;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class ShutDownRequestHandler : IShutDownRequestHandler
{
    public static unsafe Task Handle(Source _)
    {
        var hToken = WindowsShutdown.EnableShutdownPrivileges();
        if (hToken.IsInvalid) throw new Exception("Failed to shutdown");

        try
        {
            // With a zero timeout and forced app closing, this differs from restart only in the
            // fifth argument, false, which powers off instead of rebooting.
            if (!PInvoke.InitiateSystemShutdownEx(null, null, 0, true, false, WindowsShutdown.PlannedReason))
            {
                Log.Error("Failed to shutdown with error: {Win32Error}", Marshal.GetLastWin32Error());
                throw new Exception("Failed to shutdown");
            }
        }
        finally
        {
            WindowsShutdown.DisableShutdownPrivileges(hToken);
        }

        return Task.CompletedTask;
    }
}
