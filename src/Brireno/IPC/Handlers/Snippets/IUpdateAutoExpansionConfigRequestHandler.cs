/*
 * Binds the "snippets.updateAutoExpansionConfig" method name to any handler that implements the
 * static Handle for its input type.
 */
namespace Brireno.IPC.Handlers.Snippets;

internal interface IUpdateAutoExpansionConfigRequestHandler <TInput> : IRequestHandlerInput<Source, TInput>
{
        static string IRequestHandlerInput<Source, TInput>.Method()
    {
        return "snippets.updateAutoExpansionConfig";
    }

    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);
}
