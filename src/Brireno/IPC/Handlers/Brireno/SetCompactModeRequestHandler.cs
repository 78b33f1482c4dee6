/*
 * Turns compact mode on or off for the main window, as the request flag says, on the UI thread;
 * the task completes after the change.
 */
namespace Brireno.IPC.Handlers.Brireno;

using Utils;

[IPCHandler]
internal class SetCompactModeRequestHandler : ISetCompactModeRequestHandler<SetCompactModeRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        return App.Current.Dispatcher.InvokeAsync(() => App.Current.BrirenoWindow.SetCompactModeEnabled(input.enabled)).Task;
    }

    internal sealed record Input(bool enabled);
}
