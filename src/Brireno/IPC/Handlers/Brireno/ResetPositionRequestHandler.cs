/*
 * Resets the main window's position by blocking on the UI thread until it is done, then returns an
 * already completed task.
 */
namespace Brireno.IPC.Handlers.Brireno;

using Utils;

[IPCHandler]
internal class ResetPositionRequestHandler : IResetPositionRequestHandler
{
    public static Task Handle(Source source)
    {
        App.Current.Dispatcher.Invoke(() => App.Current.BrirenoWindow.ResetPosition());
        return Task.CompletedTask;
    }
}
