/*
 * Defines the file-copy input: a path, a concealed flag and an optional file name without
 * extension.
 */
using System.Windows;
using System.Runtime.InteropServices.ComTypes;

namespace Brireno.IPC.Handlers.Clipboard;

public class CopyFileRequestHandler
{
    public record Input(string path, bool concealed, string? fileNameWithoutExtension);
}
