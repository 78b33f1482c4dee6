/*
 * Defines the enable-recording-mode input as a timeout and a listen-only flag; Handle answers with
 * an already completed task.
 */
using Brireno.IPC.Handlers.Hotkey;

namespace Brireno.IPC.Handlers.Hotkey;

[IPCHandler]
internal class EnableRecordingModeHandler : IEnableRecordingModeRequestHandler<EnableRecordingModeHandler.Input>
{
    public static Task Handle(Input input, Source source)
    {
        return Task.CompletedTask;
    }

    internal sealed record Input(int timeout, bool listenOnly);
}
