/*
 * Handles getTextAppActions; the request payload is the raw text string itself, and the reply
 * wraps the actions the runtime matches to it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Brireno.HostAPI.AppActions;
using Source = Brireno.WebView.Source;

namespace Brireno.IPC.Handlers.Applications;

[IPCHandler]
[IPCRequestHandlerMethod("getTextAppActions")]
internal partial class GetTextAppActionsRequestHandler : IGetTextAppActionsRequestHandler<string, GetTextAppActionsRequestHandler.Output>
{
    public static Task<Output> Handle(string input, Source source)
    {
        // Null or empty text yields an empty list, not an error.
        return Task.FromResult(new Output(AppActions.GetTextActions(input)));
    }

    internal sealed record Output(List<AppActions.AppAction> actions);
}
