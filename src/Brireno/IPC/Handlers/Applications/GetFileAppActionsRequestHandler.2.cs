/*
 * Handles getFileAppActions by taking a file path from the request and returning, wrapped in
 * Output, the actions the runtime offers for that file, chosen by its extension.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Brireno.HostAPI.AppActions;
using Source = Brireno.WebView.Source;

namespace Brireno.IPC.Handlers.Applications;

[IPCHandler]
[IPCRequestHandlerMethod("getFileAppActions")]
internal partial class GetFileAppActionsRequestHandler : IGetFileAppActionsRequestHandler<GetFileAppActionsRequestHandler.Input, GetFileAppActionsRequestHandler.Output>
{
    public static Task<Output> Handle(Input input, Source source)
    {
        // An empty list comes back when the file does not exist or the runtime is unavailable.
        return Task.FromResult(new Output(AppActions.GetFileActions(input.path)));
    }

    internal sealed record Input(string path);
    internal sealed record Output(List<AppActions.AppAction> actions);
}
