/*
 * Starts a drag of the window that sent the request; it runs on the UI thread, and the task
 * completes after StartDrag returns.
 */
namespace Brireno.IPC.Handlers.Brireno;

using Serilog;
using Utils;

[IPCHandler]
internal class DragStartRequestHandler : IDragStartRequestHandler<DragStartRequestHandler.Input>
{
    public static Task Handle(Input input, Source source) =>
        App.Current.Dispatcher.InvokeAsync(() => source.GetWindow().StartDrag()).Task;

    internal sealed record Input;
}
