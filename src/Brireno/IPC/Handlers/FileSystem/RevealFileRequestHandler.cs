/*
 * Handles a request to reveal a path by passing it straight to Explorer.Reveal, completing
 * synchronously once that returns.
 */
using Brireno.IPC;
using Brireno.Utils;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class RevealFileRequestHandler : IRevealFileRequestHandler<RevealFileRequestHandler.Input>
{
    public static Task Handle(Input input, Source source)
    {
        Explorer.Reveal(input.path);
        return Task.CompletedTask;
    }

    internal sealed record Input(string path);
}
