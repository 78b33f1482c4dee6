/*
 * Handles media.toggleMute and returns the bool that VolumeControl.ToggleMute gives back.
 */
using Brireno.HostAPI;

namespace Brireno.IPC.Handlers.Media;

[IPCHandler]
internal class ToggleMuteRequestHandler : IToggleMuteRequestHandler<bool>
{
    public static Task<bool> Handle(Source _) => Task.FromResult(VolumeControl.ToggleMute());
}
