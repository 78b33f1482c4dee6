/*
 * Binds a no-input handler to the method name media.playPause.
 */
namespace Brireno.IPC.Handlers.Media;

internal interface IPlayPauseRequestHandler : IRequestHandler<Source>
{
    static string IRequestHandler<Source>.Method() => "media.playPause";
}
