/*
 * Passes the enabled and suppress flags to the source window's ToggleRecordingMode on the
 * dispatcher; if TryGetWindow finds no window, nothing runs and the task still completes.
 */
using Brireno.IPC.Handlers.Hotkey;

namespace Brireno.IPC.Handlers.Hotkey;

[IPCHandler]
internal class ToggleRecordingModeHandler : IToggleRecordingRequestHandler<ToggleRecordingModeHandler.Input>
{
    public static Task Handle(Input input, Source source)
    {
        return App.Current.Dispatcher.InvokeAsync(() => source.TryGetWindow()?.ToggleRecordingMode(input.enabled, input.suppress)).Task;
    }

    internal sealed record Input(bool enabled, bool suppress);
}
