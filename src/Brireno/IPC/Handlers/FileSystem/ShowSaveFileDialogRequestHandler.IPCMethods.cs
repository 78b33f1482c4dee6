/*
 * Defines the save-dialog request payload and a reply tagged success or cancelled.
 */
namespace Brireno.IPC.Handlers.FileSystem;

internal partial class ShowSaveFileDialogRequestHandler
{
    internal sealed record Input(string title, string prompt, string message, string filename, string directoryPath)
    {
    }

    internal sealed record Output(string type, string path)
    {
        internal static Output Success(string path) => new("success", path);
        /// <summary>
        /// A cancelled reply carries an empty path.
        /// </summary>
        internal static Output Cancelled => new("cancelled", "");
    }
}
