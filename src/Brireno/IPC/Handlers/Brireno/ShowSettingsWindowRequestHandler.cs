/*
 * Passes the request's query to App.Current.ToggleSettingsWindow, running it on the application
 * dispatcher so the window call happens on its thread, and returns the operation's task.
 */
using Brireno.IPC.Handlers.Brireno;

namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class ShowSettingsWindowRequestHandler : IShowSettingsWindowRequestHandler<ShowSettingsWindowRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        return App.Current.Dispatcher.InvokeAsync(() =>
        {
            return App.Current.ToggleSettingsWindow(input.query);
        }).Task;
    }

    internal sealed record Input(string query);
}
