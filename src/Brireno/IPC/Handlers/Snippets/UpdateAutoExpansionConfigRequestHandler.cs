/*
 * Passes a new snippet auto-expansion config to BrirenoWindow and logs only its enabled flag. The
 * call is marshalled onto the app Dispatcher and awaited, so the handler completes only after the
 * window method has run.
 */
using CommunityToolkit.Mvvm.Input;
using Serilog;

namespace Brireno.IPC.Handlers.Snippets;

using static Client.Snippets;

[IPCHandler]
class UpdateAutoExpansionConfigRequestHandler
  : IUpdateAutoExpansionConfigRequestHandler<UpdateAutoExpansionConfigRequestHandler.Input> {
  internal sealed record Input(SnippetsAutoExpansionConfig config);

  public static async Task Handle(Input input, Source source) {
    Log.Information("[Snippets] Updating auto-expansion config: enabled={Enabled}", input.config.enabled);

    await App.Current.Dispatcher.InvokeAsync(() => {
      App.Current.BrirenoWindow.UpdateAutoExpansionConfig(input.config);
    });
  }
}
