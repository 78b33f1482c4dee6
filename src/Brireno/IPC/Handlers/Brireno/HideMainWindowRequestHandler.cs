/*
 * Hides the main window on the UI thread; the returned task completes after the hide call runs.
 */
namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class HideMainWindowRequestHandler : IHideMainWindowRequestHandler
{
    public static Task Handle(Source _)
    {
        return App.Current.Dispatcher
            .InvokeAsync(() => App.Current.BrirenoWindow.HideWindow()).Task;
    }
}
