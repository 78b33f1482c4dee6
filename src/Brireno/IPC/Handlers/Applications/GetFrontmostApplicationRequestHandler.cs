/*
 * Defines the empty request and the front application's description, which includes an optional
 * target path.
 */
namespace Brireno.IPC.Handlers.Applications;

public static class GetFrontmostApplicationRequestHandler
{
    public record Input;

    public record Output(string? iconPath, string? bundleId, string? path, string displayName, string? targetPath);
}
