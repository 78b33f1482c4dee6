/*
 * Declares a handler contract for requests with TInput data, restating Handle as static abstract
 * and supplying the method name hotkey.enableRecordingMode.
 */
namespace Brireno.IPC.Handlers.Hotkey;

internal interface IEnableRecordingModeRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    static string IRequestHandlerInput<Source, TInput>.Method()
    {
        return "hotkey.enableRecordingMode";
    }
}
