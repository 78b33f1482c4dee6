/*
 * Binds an output-returning handler to the method name media.toggleMute.
 */
namespace Brireno.IPC.Handlers.Media;

internal interface IToggleMuteRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput>
{
    static string IRequestHandlerOutput<Source, TOutput>.Method() => "media.toggleMute";
}
