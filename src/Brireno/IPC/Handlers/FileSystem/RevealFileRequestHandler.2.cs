/*
 * Defines the input that names the file path to reveal.
 */
using Microsoft.Win32;

namespace Brireno.IPC.Handlers.FileSystem;

public static class RevealFileRequestHandler
{
    public record Input(string path);
}
