/*
 * Marks the window tied to the request's source as ready by calling its Ready method on the
 * application dispatcher.
 */
using Brireno.IPC.Handlers.Brireno;

namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class WebViewReadyRequestHandler : IWebViewReadyRequestHandler
{
    public static Task Handle(Source source)
    {
        return App.Current.Dispatcher.InvokeAsync(() =>
        {
            source.GetWindow().Ready();
        }).Task;
    }
}
