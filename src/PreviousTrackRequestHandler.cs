/*
 * Handles media.previousTrack by having NativeContext simulate a previous-track action, then
 * completing synchronously.
 */
namespace Brireno.IPC.Handlers.Media;

[IPCHandler]
internal class PreviousTrackRequestHandler : IPreviousTrackRequestHandler
{
    public static Task Handle(Source source)
    {
        NativeContext.SimulatePreviousTrack();
        return Task.CompletedTask;
    }
}
