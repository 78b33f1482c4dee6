/*
 * Binds an input-only clipboard handler to clipboard.toggleAvailability, taking the name from a
 * static interface member rather than the class.
 */
namespace Brireno.IPC.Handlers.Clipboard;

internal interface IToggleAvailabilityRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    static string IRequestHandlerInput<Source, TInput>.Method() => "clipboard.toggleAvailability";
}
