/*
 * Asks the app discovery service to reveal the application at the given path. Its string result is
 * returned as an already-completed task because the call is synchronous.
 */
using System.Threading.Tasks;
using Brireno.HostAPI;

namespace Brireno.IPC.Handlers.Applications
{

    /// <summary>
    /// Handles request to reveal the specified application.
    /// </summary>
    [IPCHandler]
    internal class RevealRequestHandler : IRevealRequestHandler<RevealRequestHandler.Input, string>
    {
        public static Task<string> Handle(Input input, Source source) => Task.FromResult(App.Current.HostApi.AppDiscoveryService.RevealApplication(input.path));

        internal sealed record Input(string path);
    }

}
