/*
 * Handles debug.emitSentryHostError by returning an already completed task.
 */
namespace Brireno.IPC.Handlers.Debug;

[IPCHandler]
internal class EmitSentryHostErrorRequestHandler : IEmitSentryHostErrorRequestHandler
{
    public static Task Handle(Source _)
    {
        return Task.CompletedTask;
    }
}
