/*
 * Opens a terminal at the requested path through Explorer.OpenInTerminal.
 */
using Brireno.Utils;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class OpenInTerminalRequestHandler : IOpenInTerminalRequestHandler<OpenInTerminalRequestHandler.Input> {
    internal sealed record Input(string path);

    public static Task Handle(OpenInTerminalRequestHandler.Input input, Source source) {
        Explorer.OpenInTerminal(input.path);

        // Exceptions from OpenInTerminal propagate synchronously instead of faulting this task.
        return Task.CompletedTask;
    }
}
