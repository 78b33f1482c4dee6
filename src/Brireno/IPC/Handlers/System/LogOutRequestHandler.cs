/*
 * Logs off the current user through ExitWindowsEx with EWX_LOGOFF, passing
 * HostAPI.WindowsShutdown.PlannedReason, and ignores the return value.
 */
using System.Threading.Tasks;
using Windows.Win32;
using Windows.Win32.System.Shutdown;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class LogOutRequestHandler : ILogOutRequestHandler
{
    public static Task Handle(Source source)
    {
        PInvoke.ExitWindowsEx(EXIT_WINDOWS_FLAGS.EWX_LOGOFF, HostAPI.WindowsShutdown.PlannedReason);
        return Task.CompletedTask;
    }
}
