/*
 * Shows a native folder or file picker for an IPC request and reports the chosen paths or a
 * cancellation. The work is marshalled onto the UI dispatcher, the picker is chosen from the
 * input's file and directory flags, and the outcome or any exception is placed in a
 * TaskCompletionSource whose task is returned.
 */
using System.Text;
using System.Windows.Forms;
using Brireno.IPC;
using Brireno.Utils;
using FileDialog = System.Windows.Forms.FileDialog;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class ShowOpenFileDialogRequestHandler
    : IShowOpenFileDialogRequestHandler<ShowOpenFileDialogRequestHandler.Input, ShowOpenFileDialogRequestHandler.Output>
{
    public static Task<Output> Handle(Input input, Source source)
    {
        // Dispatcher.Invoke runs the async method on the UI thread and hands back its
        // Task<Output>; the dialogs run synchronously before any await, so the task is finished by
        // then.
        return App.Current.Dispatcher.Invoke(() => ShowOpenFileDialog(input));
    }

    private static async Task<Output> ShowOpenFileDialog(Input input)
    {
        // The disposable returned by PauseDismissal is held until this method finishes, covering
        // the whole time the dialog is open.
        using var windowDismissalPause = App.Current.BrirenoWindow.PauseDismissal();

        var tcs = new TaskCompletionSource<Output>();

        try
        {
            // The folder picker is used only when directories are allowed and files are not; any
            // other combination, including both allowed, opens the file picker.
            if (input is { canChooseDirectories: true, canChooseFiles: false })
            {
                using var dialog = new FolderBrowserDialog
                {
                    UseDescriptionForTitle = true,
                    ShowNewFolderButton = true,
                    ShowHiddenFiles = input.showsHiddenFiles
                };
                if (input.title != null)
                {
                    dialog.Description = input.title;
                }

                var value = dialog.ShowDialog();
                tcs.SetResult(value == DialogResult.OK
                    ? Output.Success([dialog.SelectedPath])
                    : Output.Cancelled);
            }
            else
            {
                using var dialog = new OpenFileDialog
                {
                    Title = input.title,
                    CheckFileExists = true,
                    Multiselect = input.allowsMultipleSelection,
                    ShowHiddenFiles = input.showsHiddenFiles
                };

                // Each type gets a * prefix and the types are joined with semicolons, so [".png",
                // ".jpg"] yields "Supported Files|*.png;*.jpg|All Files|*.*"; with null or empty
                // types no filter is set.
                if (input.allowedTypes is { Length: > 0 })
                {
                    var str = new StringBuilder();
                    str.Append("Supported Files|");
                    str.Append(string.Join(";", input.allowedTypes.Select(t => "*" + t)));
                    str.Append("|All Files|*.*");
                    dialog.Filter = str.ToString();
                }

                // This topmost form is never shown and serves only as the dialog's owner window.
                using var form = new Form { TopMost = true };
                if (dialog.ShowDialog(form) == DialogResult.OK)
                {
                    tcs.SetResult(Output.Success(dialog.FileNames));
                }
                else
                {
                    tcs.SetResult(Output.Cancelled);
                }
            }
        }
        catch (Exception e)
        {
            tcs.SetException(e);
        }

        // The completion source is always set before this point, so the await returns the result
        // at once or rethrows the exception caught above.
        return await tcs.Task;
    }

    internal sealed record Input(
        string? title,
        string prompt,
        bool canChooseFiles,
        bool canChooseDirectories,
        bool showsHiddenFiles,
        bool allowsMultipleSelection,
        string[]? allowedTypes);

    /// <summary>
    /// type is "success" or "cancelled"; a cancellation always carries an empty paths array.
    /// </summary>
    internal sealed record Output(string type, string[] paths)
    {
        internal static Output Success(string[] paths)
        {
            return new Output("success", paths);
        }

        /// <summary>
        /// Each access builds a new Output instance.
        /// </summary>
        internal static Output Cancelled => new Output("cancelled", Array.Empty<string>());
    }
}
