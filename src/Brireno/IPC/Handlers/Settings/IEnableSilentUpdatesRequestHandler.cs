/*
 * Fixes the IPC method name "settings.enableSilentUpdates" for input-only handlers, and an
 * implementing class supplies the static Handle that receives the decoded TInput and Source.
 */
using Brireno.Utils;

namespace Brireno.IPC.Handlers.Settings;

internal interface
    IEnableSilentUpdatesRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    /// <inheritdoc />
    static abstract Task IRequestHandlerInput<Source, TInput>.
        Handle(TInput input, Source source);

    /// <inheritdoc />
    static string IRequestHandlerInput<Source, TInput>.
        Method() => "settings.enableSilentUpdates";
}
