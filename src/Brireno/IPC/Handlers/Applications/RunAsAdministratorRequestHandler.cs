using System.Threading.Tasks;
using Brireno.HostAPI;

namespace Brireno.IPC.Handlers.Applications
{

    /// <summary>
    /// Represents a request handler for running a command as an administrator.
    /// </summary>
    [IPCHandler]
    internal class RunAsAdministratorRequestHandler : IRunAsAdministratorRequestHandler<RunAsAdministratorRequestHandler.Input>
    {
        public static Task Handle(Input input, Source source)
        {
            App.Current.HostApi.AppDiscoveryService.RunAsAdministrator(input.path);
            return Task.CompletedTask;
        }

        internal sealed record Input(string path);
    }

}
