/*
 * Handles media.turnVolumeUp by calling VolumeControl.TurnUp and returning the resulting float
 * wrapped in Output.
 */
using Brireno.HostAPI;

namespace Brireno.IPC.Handlers.Media;

[IPCHandler]
internal class TurnVolumeUpRequestHandler : ITurnVolumeUpRequestHandler<TurnVolumeUpRequestHandler.Output>
{
    public static Task<Output> Handle(Source _) => Task.FromResult(new Output(VolumeControl.TurnUp()));

    internal sealed record Output(float volume);
}
