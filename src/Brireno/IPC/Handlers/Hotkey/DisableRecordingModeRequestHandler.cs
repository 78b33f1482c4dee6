/*
 * Answers the disable-recording-mode request by returning an already completed task, taking no
 * other action.
 */
using Brireno.IPC.Handlers.Hotkey;

namespace Brireno.IPC.Handlers.Hotkey;

[IPCHandler]
internal class DisableRecordingModeRequestHandler : IDisableRecordingModeRequestHandler
{
    public static Task Handle(Source source)
    {
        return Task.CompletedTask;
    }
}
