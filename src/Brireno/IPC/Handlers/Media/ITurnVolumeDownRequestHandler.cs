/*
 * Binds the IPC method name "media.turnVolumeDown" to an output-only handler contract, and
 * implementers supply the static Handle that returns TOutput.
 */
using Brireno;

namespace Brireno.IPC.Handlers.Media;

internal interface
    ITurnVolumeDownRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput>
{
    /// <inheritdoc />
    static abstract Task<TOutput> IRequestHandlerOutput<Source, TOutput>.Handle(Source source);

    /// <inheritdoc />
    static string IRequestHandlerOutput<Source, TOutput>.Method() => "media.turnVolumeDown";
}
