/*
 * Names the hotkey.update request through a default static Method and requires implementers to
 * provide a static typed-input Handle.
 */
namespace Brireno.IPC.Handlers.Hotkey;

internal interface IUpdateRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    static string IRequestHandlerInput<Source, TInput>.Method()
    {
        return "hotkey.update";
    }
}
