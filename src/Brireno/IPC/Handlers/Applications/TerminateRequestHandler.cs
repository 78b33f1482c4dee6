/*
 * Terminates the application at the given path through the app discovery service, passing the
 * force flag along. Its boolean result is returned as an already-completed task.
 */
using System.Threading.Tasks;
using Brireno.HostAPI;

namespace Brireno.IPC.Handlers.Applications
{

    /// <summary>
    /// Handles request to terminate the specified application.
    /// </summary>
    [IPCHandler]
    internal class TerminateRequestHandler : ITerminateRequestHandler<TerminateRequestHandler.Input, bool>
    {
        public static Task<bool> Handle(Input input, Source source) => Task.FromResult(App.Current.HostApi.AppDiscoveryService.Terminate(input.path, input.force));

        internal sealed record Input(string path, bool force);
    }

}
