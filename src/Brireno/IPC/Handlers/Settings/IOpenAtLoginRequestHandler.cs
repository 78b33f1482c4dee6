/*
 * Names the IPC method "settings.openAtLogin" for input-only handlers, and implementers provide
 * the static Handle that takes the decoded TInput and Source.
 */
using Brireno.Utils;

namespace Brireno.IPC.Handlers.Settings;

internal interface IOpenAtLoginRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    /// <inheritdoc />
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    /// <inheritdoc />
    static string IRequestHandlerInput<Source, TInput>.Method() => "settings.openAtLogin";
}
