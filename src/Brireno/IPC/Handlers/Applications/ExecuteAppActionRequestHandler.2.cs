/*
 * Handles the executeAppAction IPC request by passing the action id and content to InvokeAction,
 * which ignores unknown ids or a missing runtime and returns no result.
 */
using System.Threading.Tasks;
using Brireno.HostAPI.AppActions;
using Source = Brireno.WebView.Source;

namespace Brireno.IPC.Handlers.Applications;

[IPCHandler]
[IPCRequestHandlerMethod("executeAppAction")]
internal partial class ExecuteAppActionRequestHandler : IExecuteAppActionRequestHandler<ExecuteAppActionRequestHandler.Input>
{
    public static async Task Handle(Input input, Source source)
    {
        await AppActions.InvokeAction(input.actionId, input.content);
    }

    internal sealed record Input(string actionId, string content);
}
