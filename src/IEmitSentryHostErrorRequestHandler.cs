/*
 * Binds a no-input handler to the method name debug.emitSentryHostError.
 */
namespace Brireno.IPC.Handlers.Debug;

internal interface IEmitSentryHostErrorRequestHandler : IRequestHandler<Source>
{
    static string IRequestHandler<Source>.Method() => "debug.emitSentryHostError";
}
