/*
 * Handles an IPC request by calling LockWorkStation and completing at once, without checking its
 * result.
 */
using System.Threading.Tasks;
using Windows.Win32;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class LockScreenRequestHandler : ILockScreenRequestHandler
{
    public static Task Handle(Source source)
    {
        PInvoke.LockWorkStation();
        return Task.CompletedTask;
    }
}
