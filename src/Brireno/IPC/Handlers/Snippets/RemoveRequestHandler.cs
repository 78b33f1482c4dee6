/*
 * Handles snippet removal requests by casting the received ids to uint and removing them from the
 * main window on the UI dispatcher.
 */
using System.Linq;
using Serilog;

namespace Brireno.IPC.Handlers.Snippets;

[IPCHandler]
internal class RemoveRequestHandler : IRemoveRequestHandler<RemoveRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        Log.Information("[Snippets] Remove snippets: {SnippetIds}", input.snippetIds);
        return App.Current.Dispatcher.InvokeAsync(() =>
        {
            // Like registration, this uses the same int-to-uint cast, so a negative id wraps
            // around instead of failing.
            App.Current.BrirenoWindow.RemoveSnippets(input.snippetIds.Select(id => (uint) id).ToArray());
        }).Task;
    }

    internal sealed record Input(int[] snippetIds);
}
