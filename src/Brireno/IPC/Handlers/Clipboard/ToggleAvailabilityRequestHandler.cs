/*
 * Turns clipboard listening on or off by calling the native context on the WPF UI dispatcher. The
 * returned task faults when the context is missing or the call does not return true.
 */
using System.Windows;

using Brireno.IPC;

namespace Brireno.IPC.Handlers.Clipboard;


[IPCHandler]
internal class ToggleAvailabilityRequestHandler : IToggleAvailabilityRequestHandler<ToggleAvailabilityRequestHandler.Input>
{
    public static Task Handle(Input input, Source source)
    {
        return Application.Current.Dispatcher.InvokeAsync(() =>
        {
            if (App.Current.NativeContext?.SetClipboardListenerEnabled(input.enabled) != true)
            {
                throw new Exception("Failed to update clipboard availability");
            }
        }).Task;
    }

    internal sealed record Input(bool enabled);
}
