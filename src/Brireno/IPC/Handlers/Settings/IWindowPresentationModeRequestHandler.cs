/*
 * Binds "settings.windowPresentationMode" to an input-only handler contract, and the implementing
 * class supplies the static Handle that receives the deserialized TInput and Source.
 */
using Brireno;

namespace Brireno.IPC.Handlers.Settings;

internal interface IWindowPresentationModeRequestHandler<TInput> :
    IRequestHandlerInput<Source, TInput>
{
    /// <inheritdoc />
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    /// <inheritdoc />
    static string IRequestHandlerInput<Source, TInput>.Method() => "settings.windowPresentationMode";
}
