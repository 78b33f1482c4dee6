using System.Windows;

namespace Brireno.IPC.Handlers.Settings;

using Utils;

[IPCHandler]
internal class WindowPresentationModeRequestHandler :
    IWindowPresentationModeRequestHandler<WindowPresentationModeRequestHandler.Input>
{
    /// <summary>
    /// The mode string is passed on unchecked; the window call decides what is accepted, and any
    /// exception it throws faults the returned task.
    /// </summary>
    public static Task Handle(Input input, Source source) =>
        Application.Current.Dispatcher.InvokeAsync(() => App.Current.BrirenoWindow.SetWindowPresentationMode(input.mode))
            .Task;


    /// <summary>
    /// The expected input structure from the IPC request
    /// </summary>
    /// <param name="mode">The window presentation mode to use on the windowing subsystem</param>
    internal sealed record Input(string mode);
}
