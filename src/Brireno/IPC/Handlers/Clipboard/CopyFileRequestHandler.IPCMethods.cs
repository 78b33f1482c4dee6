/*
 * Declares the payload for the copy-file request, a single path.
 */
namespace Brireno.IPC.Handlers.Clipboard;

internal partial class CopyFileRequestHandler
{
    internal sealed record Input(string path)
    {
    }
}
