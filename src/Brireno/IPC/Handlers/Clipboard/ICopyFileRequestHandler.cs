/*
 * Binds a clipboard handler that takes typed input and returns nothing to the method name
 * clipboard.copyFile.
 */
namespace Brireno.IPC.Handlers.Clipboard;

internal interface ICopyFileRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    static string IRequestHandlerInput<Source, TInput>.Method() => "clipboard.copyFile";
}
