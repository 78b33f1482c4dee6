/*
 * Answers an IPC query by awaiting MsStore.CanSilentlyDownloadStorePackageUpdates and returning
 * its boolean, unchanged, as the canInstall field of an Output record.
 */
using Brireno.Utils;
using System.Threading.Tasks;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class CanInstallMSStoreUpdatesInBackgroundRequestHandler : ICanInstallMSStoreUpdatesInBackgroundRequestHandler<CanInstallMSStoreUpdatesInBackgroundRequestHandler.Output>
{
    public static async Task<Output> Handle(Source source)
    {
        var success = await MsStore.CanSilentlyDownloadStorePackageUpdates();
        return new Output(canInstall: success);
    }

    internal sealed record Output(bool canInstall);
}
