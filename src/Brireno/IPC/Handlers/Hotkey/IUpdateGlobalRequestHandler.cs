/*
 * Supplies hotkey.updateGlobal as the method name for a typed-input handler contract, leaving the
 * static Handle abstract for implementers.
 */
namespace Brireno.IPC.Handlers.Hotkey;

internal interface IUpdateGlobalRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    static string IRequestHandlerInput<Source, TInput>.Method()
    {
        return "hotkey.updateGlobal";
    }
}
