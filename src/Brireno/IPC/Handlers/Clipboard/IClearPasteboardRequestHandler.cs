/*
 * Binds the parameterless clipboard clear handler to the IPC method name
 * clipboard.clearPasteboard.
 */
namespace Brireno.IPC.Handlers.Clipboard;

internal interface IClearPasteboardRequestHandler : IRequestHandler<Source>
{
    static abstract Task IRequestHandler<Source>.Handle(Source source);

    static string IRequestHandler<Source>.Method() => "clipboard.clearPasteboard";
}
