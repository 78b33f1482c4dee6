/*
 * Binds an input-less clipboard handler that returns a typed result to the method name
 * clipboard.getFilePaths.
 */
namespace Brireno.IPC.Handlers.Clipboard;

internal interface IGetFilePathsRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput>
{
    static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);

    static string IRequestHandlerOutput<Source, TOutput>.Method() => "clipboard.getFilePaths";
}
