/*
 * Shuts the application down on the UI thread; the task completes once Shutdown has been called.
 */
namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class QuitRequestHandler : IQuitRequestHandler
{
    public static Task Handle(Source _)
    {
        return App.Current.Dispatcher.InvokeAsync(App.Current.Shutdown).Task;
    }
}
