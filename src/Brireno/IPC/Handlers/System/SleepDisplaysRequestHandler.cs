/*
 * Turns the displays off by broadcasting a monitor-power system command to all top-level windows,
 * and treats a nonzero reply as failure.
 */
using Serilog;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class SleepDisplaysRequestHandler : ISleepDisplaysRequestHandler
{
    private const int MONITOR_OFF = 2;
    private const uint SC_MONITORPOWER = 0xF170;

    public static Task Handle(Source _)
    {
        var result = PInvoke.SendMessage(HWND.HWND_BROADCAST, PInvoke.WM_SYSCOMMAND,
            SC_MONITORPOWER, MONITOR_OFF);

        // A nonzero result is logged and turned into an exception, so the caller gets a failed
        // task.
        if (result.Value != 0)
        {
            Log.Error("Failed to sleep displays with error: {Result}", result.Value);
            throw new Exception("Failed to sleep displays");
        }

        return Task.CompletedTask;
    }
}
