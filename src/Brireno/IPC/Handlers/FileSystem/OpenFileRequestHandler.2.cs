/*
 * Defines the input that names a path and an optional default app.
 */
namespace Brireno.IPC.Handlers.FileSystem;

public static class OpenFileRequestHandler
{
    public record Input(string path, string? defaultApp);
}
