/*
 * Answers the appActionsAvailable IPC request with whether the actions runtime was created, a
 * value fixed once static initialization finishes.
 */
using System.Threading.Tasks;
using Brireno.HostAPI.AppActions;
using Source = Brireno.WebView.Source;

namespace Brireno.IPC.Handlers.Applications;

[IPCHandler]
[IPCRequestHandlerMethod("appActionsAvailable")]
internal partial class AppActionsAvailableRequestHandler : IAppActionsAvailableRequestHandler<bool>
{
    public static Task<bool> Handle(Source source)
    {
        return Task.FromResult(AppActions.IsSupported);
    }
}
