/*
 * Defines the input with an optional single path and an optional list of paths.
 */
namespace Brireno.IPC.Handlers.FileSystem;

public static class PlaceInTrashRequestHandler
{
    public record Input(string? path, string[]? paths);
}
