using System.Windows;

namespace Brireno.IPC.Handlers.Settings;

[IPCHandler]
internal class MenuBarItemRequestHandler : IMenuBarItemRequestHandler<MenuBarItemRequestHandler.Input>
{
    /// <summary>
    /// The returned task completes only after the tray icon change has run on the UI thread.
    /// </summary>
    public static Task Handle(Input input, Source _) =>
        Application.Current.Dispatcher.InvokeAsync(() =>
        {
            App.Current.BrirenoWindow.ToggleTrayIcon(input.enabled);
        }).Task;

    /// <summary>
    /// The expected input structure from the IPC request
    /// </summary>
    internal sealed record Input(bool enabled);
}
