/*
 * Defines the input that carries the URL of the release asset.
 */
namespace Brireno.IPC.Handlers.Releases;

public static class PerformInstallUpdateRequestHandler
{
    public record Input(string releaseAssetUrl);
}
