/*
 * Reports whether a Microsoft Store update is available by wrapping MsStore's answer in an Output
 * record with a single flag.
 */
using Brireno.Utils;

namespace Brireno.IPC.Handlers.Releases;

[IPCHandler]
class CheckForMSStoreUpdateRequestHandler : ICheckForMSStoreUpdateRequestHandler<CheckForMSStoreUpdateRequestHandler.Output> {
  internal sealed record Output(bool available);

  public static async Task<Output> Handle(Source _) {
    return new Output(await MsStore.IsUpdateAvailable());
  }
}
