/*
 * Binds a clipboard handler with both typed input and typed output to clipboard.performOcr, and
 * each implementation supplies its own static Handle.
 */
namespace Brireno.IPC.Handlers.Clipboard;

internal interface IPerformOcrRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput>
{
    static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);

    static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method() => "clipboard.performOcr";
}
