/*
 * Binds the "snippets.remove" method name to any handler that implements the static Handle for its
 * input type.
 */
namespace Brireno.IPC.Handlers.Snippets;

internal interface IRemoveRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static string IRequestHandlerInput<Source, TInput>.Method()
    {
        return "snippets.remove";
    }

    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
}
