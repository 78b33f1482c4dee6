namespace Brireno.IPC.Handlers.Brireno;

using System.Threading.Tasks;
using Utils;

[IPCHandler]
internal class GetConfigRequestHandler : IGetConfigRequestHandler<App.NodeConfig>
{
    /// <summary>
    /// The task comes straight from the app, so its faults reach the caller.
    /// </summary>
    public static Task<App.NodeConfig> Handle(Source _) => App.Current.GetNodeConfig();
}
