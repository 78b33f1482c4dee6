/*
 * Syncs the packaged app's Windows startup task with the requested enabled flag, and an unpackaged
 * build returns at once. Otherwise the task is fetched, then enabled through a request that can be
 * refused, or disabled directly. Lookup and enable failures are logged and rethrown, and a request
 * that matches no transition is only logged.
 */
using Brireno.Utils;

namespace Brireno.IPC.Handlers.Settings;

using Windows.ApplicationModel;
using Serilog;

[IPCHandler]
internal class OpenAtLoginRequestHandler : IOpenAtLoginRequestHandler<OpenAtLoginRequestHandler.Input>
{
    public static async Task Handle(Input input, Source _)
    {
        // We don't really do anything about this at all
        if (!Msix.IsPackaged)
            return;

        StartupTask startupTask;

        try
        {
            startupTask = await StartupTask.GetAsync("LaunchBrirenoOnStartup");
        }
        catch (Exception e)
        {
            Log.Error(e, "Error checking startup status");

            throw new Exception("Failed to check startup task state");
        }

        // This branch is reached only from the plain Disabled state, so states such as
        // DisabledByUser fall through to the warning branch.
        if (input.enabled && startupTask.State == StartupTaskState.Disabled)
        {
            var newState = await startupTask.RequestEnableAsync();

            if (newState != StartupTaskState.Enabled)
            {
                Log.Error("Failed to enable startup task");

                throw new Exception("Failed to enable startup task");
            }
        }
        else if (!input.enabled && startupTask.State == StartupTaskState.Enabled)
        {
            startupTask.Disable();
        }
        else
        {
            Log.Warning("Attempting to set the startup task to {State} but current state is {CurrentState}",
                input.enabled,
                startupTask.State);
        }
    }

    /// <summary>
    /// The expected input structure from the IPC request
    /// </summary>
    internal sealed record Input(bool enabled);
}
