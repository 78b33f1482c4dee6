/*
 * Ties the name hotkey.toggleRecording to a typed-input request handler; implementing classes
 * supply the static Handle, and the interface supplies Method.
 */
namespace Brireno.IPC.Handlers.Hotkey;

internal interface IToggleRecordingRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    static string IRequestHandlerInput<Source, TInput>.Method()
    {
        return "hotkey.toggleRecording";
    }
}
