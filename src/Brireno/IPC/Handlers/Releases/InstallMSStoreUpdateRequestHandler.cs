/*
 * Starts a Microsoft Store update, optionally silent, and turns an unsuccessful result into an
 * exception carrying the reported error text, so the IPC caller sees the failure.
 */
using Brireno.Utils;

namespace Brireno.IPC.Handlers.Releases;

[IPCHandler]
class InstallMSStoreUpdateRequestHandler : IInstallMSStoreUpdateRequestHandler<InstallMSStoreUpdateRequestHandler.Input> {
  internal sealed record Input(bool silent);

  public static async Task Handle(Input input, Source _) {
    var result = await MsStore.StartUpdateAsync(input.silent);

    if (!result.success) {
      throw new Exception($"MS Store update failed: {result.error}");
    }
  }
}
