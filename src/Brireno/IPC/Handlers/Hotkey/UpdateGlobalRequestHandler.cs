/*
 * Sets the main window's activation hotkey from the ToString text of the untyped hotkey input,
 * running on the application dispatcher and returning that operation's task.
 */
using Brireno.IPC.Handlers.Hotkey;

namespace Brireno.IPC.Handlers.Hotkey;

[IPCHandler]
internal class UpdateGlobalRequestHandler : IUpdateGlobalRequestHandler<UpdateGlobalRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        return App.Current.Dispatcher.InvokeAsync(() => App.Current.BrirenoWindow.SetActivationHotkey(input.hotkey.ToString()!)).Task;
    }

    internal sealed record Input(object hotkey);
}
