/*
 * Defines the input for running an app action, where only args is non-nullable.
 */
namespace Brireno.IPC.Handlers.Applications;

public static class ExecuteAppActionRequestHandler
{
    public record Input(string? bundleId, string? path, string? target, string? preference, string args);
}
