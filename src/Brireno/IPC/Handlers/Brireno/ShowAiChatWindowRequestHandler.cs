/*
 * Hands the request's query and AI mode id to App.Current.ToggleAiChatWindow on the application
 * dispatcher and returns that dispatcher operation's task to the caller.
 */
using Brireno.IPC.Handlers.Brireno;

namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class ShowAiChatWindowRequestHandler : IShowAiChatWindowRequestHandler<ShowAiChatWindowRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        return App.Current.Dispatcher.InvokeAsync(() =>
        {
            return App.Current.ToggleAiChatWindow(input.query, input.aiModeId);
        }).Task;
    }

    internal sealed record Input(string query, string aiModeId);
}
