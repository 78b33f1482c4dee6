/*
 * Handles media.setVolume by passing the received float to VolumeControl.SetTo. This handler does
 * not check the value against any range.
 */
using Brireno.HostAPI;

namespace Brireno.IPC.Handlers.Media;

[IPCHandler]
internal class SetVolumeRequestHandler : ISetVolumeRequestHandler<SetVolumeRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        VolumeControl.SetTo(input.volume);
        return Task.CompletedTask;
    }

    internal sealed record Input(float volume);
}
