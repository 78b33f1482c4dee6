/*
 * Defines the input that names the path to run as administrator.
 */
namespace Brireno.IPC.Handlers.Applications;

public static class RunAsAdministratorRequestHandler
{
    public record Input(string path);
}
