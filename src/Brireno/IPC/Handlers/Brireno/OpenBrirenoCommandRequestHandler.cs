/*
 * Asks the main web view to open the command with the given id; the command always goes there,
 * whichever window sent the request.
 */
namespace Brireno.IPC.Handlers.Brireno;

using static Client;
using Utils;

[IPCHandler]
internal class OpenBrirenoCommandRequestHandler : IOpenBrirenoCommandRequestHandler<OpenBrirenoCommandRequestHandler.Input>
{
    public static Task Handle(Input input, Source source) =>
        General.OpenBrirenoCommand(new General.OpenBrirenoCommandInput(input.id), WebViewIdentifier.Main);

    internal sealed record Input(string id);
}
