/*
 * Handles the IPC request that turns snippet auto-expansion on or off. It logs the flag, then
 * builds a config from it and applies it to the main window on the UI dispatcher.
 */
using static Brireno.IPC.Client.Snippets;
using Serilog;

namespace Brireno.IPC.Handlers.Snippets;

[IPCHandler]
internal class EnableAutoExpansionRequestHandler : IEnableAutoExpansionRequestHandler<EnableAutoExpansionRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        Log.Information("[Snippets] Setting auto-expansion enabled: {Enabled}", input.enabled);
        // The window is only touched on the dispatcher thread, and the returned task completes
        // once the config has been applied there.
        return App.Current.Dispatcher.InvokeAsync(() =>
        {
            var config = new SnippetsAutoExpansionConfig(input.enabled);
            App.Current.BrirenoWindow.UpdateAutoExpansionConfig(config);
        }).Task;
    }

    internal sealed record Input(bool enabled);
}
