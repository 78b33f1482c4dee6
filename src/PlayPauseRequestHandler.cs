/*
 * Handles media.playPause by having NativeContext simulate a play/pause action, then completing.
 */
namespace Brireno.IPC.Handlers.Media;

[IPCHandler]
internal class PlayPauseRequestHandler : IPlayPauseRequestHandler
{
    public static Task Handle(Source _)
    {
        NativeContext.SimulatePlayPause();
        return Task.CompletedTask;
    }
}
