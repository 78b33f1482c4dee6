/*
 * Binds a no-input handler to the method name media.previousTrack.
 */
namespace Brireno.IPC.Handlers.Media;

internal interface IPreviousTrackRequestHandler : IRequestHandler<Source>
{
    static string IRequestHandler<Source>.Method() => "media.previousTrack";
}
