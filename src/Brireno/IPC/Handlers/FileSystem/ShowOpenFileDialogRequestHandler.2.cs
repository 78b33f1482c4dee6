/*
 * Defines an optional window handle as the input and optional chosen paths as the output.
 */
using System.Windows;

namespace Brireno.IPC.Handlers.FileSystem;

public class ShowOpenFileDialogRequestHandler
{
    public record Input(int? windowHandle);

    public record Output(string[]? path);
}
