/*
 * Binds an output-returning handler to the method name media.turnVolumeUp.
 */
namespace Brireno.IPC.Handlers.Media;

internal interface ITurnVolumeUpRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput>
{
    static string IRequestHandlerOutput<Source, TOutput>.Method() => "media.turnVolumeUp";
}
