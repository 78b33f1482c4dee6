/*
 * Registers a single global shortcut through the main window on the dispatcher thread, passing the
 * id and the hotkey's text as one-element arrays, and throws when registration returns false.
 */
using Brireno.IPC.Handlers.Hotkey;

namespace Brireno.IPC.Handlers.Hotkey;

[IPCHandler]
internal class RegisterRequestHandler : IRegisterRequestHandler<RegisterRequestHandler.Input>
{
    public static async Task Handle(Input input, Source _)
    {
        if (!await App.Current.Dispatcher.InvokeAsync(() => App.Current.BrirenoWindow.RegisterGlobalKeyboardShortcuts([input.id], [input.hotkey.ToString()!])))
        {
            throw new Exception($"Couldn't register global shortcut");
        }
    }

    internal sealed record Input(string id, object hotkey);
}
