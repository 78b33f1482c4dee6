/*
 * Passes the requested path to the native ShowFileInfo binding and returns an already completed
 * task once that call returns.
 */
using Brireno.IPC;
using CsBindgen;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class ShowFileInfoRequestHandler : IShowFileInfoRequestHandler<ShowFileInfoRequestHandler.Input>
{
    public static Task Handle(Input input, Source source)
    {
        NativeMethods.ShowFileInfo(input.path);
        return Task.CompletedTask;
    }

    internal sealed record Input(string path);
}
