/*
 * Defines the input that names the path to open.
 */
namespace Brireno.IPC.Handlers.Applications;

public static class OpenRequestHandler
{
    public record Input(string path);
}
