/*
 * Forwards a restart of the application at the request's path to the app discovery service, and
 * completes once that restart finishes.
 */
using System.Threading.Tasks;
using Brireno.HostAPI;

namespace Brireno.IPC.Handlers.Applications
{

    /// <summary>
    /// Handles request to restart the specified application.
    /// </summary>
    [IPCHandler]
    internal class RestartRequestHandler : IRestartRequestHandler<HideAppRequestHandler.Input>
    {
        public static async Task Handle(HideAppRequestHandler.Input input, Source source) => await App.Current.HostApi.AppDiscoveryService.Restart(input.path);

        internal sealed record Input(string path);
    }

}
