using Serilog;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Windows.Win32;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class HibernateRequestHandler : IHibernateRequestHandler
{
    public static Task Handle(Source source)
    {
        // The three true arguments ask for hibernation rather than sleep.
        var success = PInvoke.SetSuspendState(true, true, true);

        // If the function succeeds, the return value is nonzero.
        // If the function fails, the return value is zero.
        if (!success)
        {
            // Read straight after the failed call, before logging can overwrite the last error.
            var errorCode = Marshal.GetLastWin32Error();
            Log.Error("Failed to hibernate. Error: {Error}", errorCode);
            // Throws so the caller sees the failure, not just the log.
            throw new Exception($"Failed to hibernate. Error: {errorCode}");
        }

        return Task.CompletedTask;
    }
}
