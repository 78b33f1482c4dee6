/*
 * Binds an input-taking handler to the method name media.setVolume.
 */
namespace Brireno.IPC.Handlers.Media;

internal interface ISetVolumeRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static string IRequestHandlerInput<Source, TInput>.Method() => "media.setVolume";
}
