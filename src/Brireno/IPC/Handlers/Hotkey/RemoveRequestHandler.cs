/*
 * Removes the global keyboard shortcut with the given id through the main window, running the call
 * on the application dispatcher and returning its task.
 */
using Brireno.IPC.Handlers.Hotkey;

namespace Brireno.IPC.Handlers.Hotkey;

[IPCHandler]
internal class RemoveRequestHandler : IRemoveRequestHandler<RemoveRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        return App.Current.Dispatcher.InvokeAsync(() => App.Current.BrirenoWindow.RemoveGlobalKeyboardShortcut(input.id)).Task;
    }

    internal sealed record Input(string id);
}
