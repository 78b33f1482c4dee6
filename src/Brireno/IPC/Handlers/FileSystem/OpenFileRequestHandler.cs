/*
 * Opens a file with the shell's default handler or, when an app is named, through the app
 * discovery service.
 */
using CsBindgen;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class OpenFileRequestHandler : IOpenFileRequestHandler<OpenFileRequestHandler.Input> {
    internal sealed record Input(string path, string app);

    public static Task Handle(OpenFileRequestHandler.Input input, Source source) {
        // A null or empty app means the shell's default open action, completed synchronously.
        if (string.IsNullOrEmpty(input.app)) {
            NativeMethods.ShellExecute(input.path, null, NativeMethods.ShellExecuteOp.open);
            return Task.CompletedTask;
        }

        // The call runs on the UI dispatcher, and the task finishes when it does.
        return App.Current.Dispatcher.InvokeAsync(() => {
            App.Current.HostApi.AppDiscoveryService.OpenApplication(input.app, input.path);
        }).Task;
    }
}
