/*
 * Defines the input that names the path whose file info is shown.
 */
namespace Brireno.IPC.Handlers.FileSystem;

public static class ShowFileInfoRequestHandler
{
    public record Input(string path);
}
