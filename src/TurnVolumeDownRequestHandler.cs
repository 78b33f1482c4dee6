/*
 * Handles the volume-down request by calling VolumeControl.TurnDown and returning the resulting
 * float wrapped in Output.
 */
using Brireno.HostAPI;

namespace Brireno.IPC.Handlers.Media;

[IPCHandler]
internal class TurnVolumeDownRequestHandler : ITurnVolumeDownRequestHandler<
    TurnVolumeDownRequestHandler.Output>
{
    public static Task<Output> Handle(Source _) => Task.FromResult(new Output(VolumeControl.TurnDown()));

    internal sealed record Output(float volume);
}
