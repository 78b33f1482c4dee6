/*
 * Uninstalls the application at the given path by calling the app discovery service on the WPF
 * dispatcher thread. The returned task completes once the dispatcher has run that call.
 */
using System.Threading.Tasks;
using System.Windows;

using Brireno.HostAPI;

namespace Brireno.IPC.Handlers.Applications
{

    /// <summary>
    /// Handles request to uninstall an application.
    /// </summary>
    [IPCHandler]
    internal class UninstallAppRequestHandler : IUninstallRequestHandler<UninstallAppRequestHandler.Input>
    {
        public static Task Handle(Input input, Source source) => Application.Current.Dispatcher.InvokeAsync(() => App.Current.HostApi.AppDiscoveryService.Uninstall(input.path)).Task;

        internal sealed record Input(string path);
    }
}
