/*
 * Changes a global keyboard shortcut on the application dispatcher and turns a false result into
 * an exception for the caller.
 */
namespace Brireno.IPC.Handlers.Hotkey;

[IPCHandler]
internal class UpdateRequestHandler : IUpdateRequestHandler<UpdateRequestHandler.Input>
{
    public static async Task Handle(Input input, Source _)
    {
        // hotkey arrives untyped and is passed on as its ToString() text.
        var success = await App.Current.Dispatcher.InvokeAsync(() => App.Current.BrirenoWindow.UpdateGlobalKeyboardShortcut(input.id, input.hotkey.ToString()));
        if (!success)
        {
            throw new Exception("Couldn't update global shortcut");
        }
    }

    internal sealed record Input(
        string id,
        object hotkey
    );
}
