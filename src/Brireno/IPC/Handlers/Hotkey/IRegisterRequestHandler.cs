/*
 * Declares a typed-input handler contract: implementers provide a static Handle for TInput, while
 * the default static Method answers hotkey.register.
 */
namespace Brireno.IPC.Handlers.Hotkey;

internal interface IRegisterRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    static string IRequestHandlerInput<Source, TInput>.Method()
    {
        return "hotkey.register";
    }
}
