/*
 * Handles debug.testBackendGracefulShutdown by returning an already completed task.
 */
namespace Brireno.IPC.Handlers.Debug;

[IPCHandler]
internal class TestBackendGracefulShutdownRequestHandler : ITestBackendGracefulShutdownRequestHandler
{
    public static Task Handle(Source _)
    {
        return Task.CompletedTask;
    }
}
