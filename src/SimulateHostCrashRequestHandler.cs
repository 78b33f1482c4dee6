/*
 * Handles debug.simulateHostCrash, which receives a hard flag, by returning an already completed
 * task.
 */
namespace Brireno.IPC.Handlers.Debug;

[IPCHandler]
internal class SimulateHostCrashRequestHandler : ISimulateHostCrashRequestHandler<SimulateHostCrashRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        return Task.CompletedTask;
    }

    public sealed record Input(bool hard);
}
