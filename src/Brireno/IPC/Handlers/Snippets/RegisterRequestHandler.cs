/*
 * Handles snippet registration requests by passing the received ids and keywords to the main
 * window on the UI dispatcher.
 */
using System.Linq;
using Serilog;

namespace Brireno.IPC.Handlers.Snippets;

[IPCHandler]
internal class RegisterRequestHandler : IRegisterRequestHandler<RegisterRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        Log.Information("[Snippets] Register snippets: {SnippetIds}", input.snippetIds);
        
        return App.Current.Dispatcher.InvokeAsync(() =>
        {
            // Each id is cast to uint, so in an unchecked context -1 becomes 4294967295. The
            // keywords array is passed through unchanged, and nothing here checks that its length
            // matches the ids.
            App.Current.BrirenoWindow.RegisterSnippets(input.snippetIds.Select(id => (uint) id).ToArray(), input.keywords);
        }).Task;
    }

    internal sealed record Input(int[] snippetIds, string[] keywords);
}
