/*
 * Returns the app's node configuration, passing through the app's own task.
 */
namespace Brireno.IPC.Handlers.Brireno;

using Utils;

[IPCHandler]
internal class GetConfigRequestHandler : IGetConfigRequestHandler<NodeConfig>
{
    public static Task<NodeConfig> Handle(Source _) => App.Current.GetNodeConfig();
}
