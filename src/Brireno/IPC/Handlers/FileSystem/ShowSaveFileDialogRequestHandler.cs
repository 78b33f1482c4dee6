/*
 * Shows a Windows Forms save dialog on the application's UI thread and reports the chosen path or
 * a cancellation. Handle moves onto the dispatcher. ShowSaveFileDialog then pauses window
 * dismissal for the dialog's lifetime, applies the filename and directory when they are given, and
 * parents the dialog to a topmost form.
 */
using System.Windows.Forms;
using Brireno.Utils;

namespace Brireno.IPC.Handlers.FileSystem;

using Output = ShowSaveFileDialogRequestHandler.Output;

[IPCHandler]
internal partial class ShowSaveFileDialogRequestHandler
    : IShowSaveFileDialogRequestHandler<ShowSaveFileDialogRequestHandler.Input, ShowSaveFileDialogRequestHandler.Output>
{
    public static Task<Output> Handle(Input input, Source source)
    {
        // Invoke blocks until the delegate returns its Task, and because the modal dialog runs
        // synchronously that task has already completed.
        return App.Current.Dispatcher.Invoke(() => ShowSaveFileDialog(input));
    }

    
    private static async Task<Output> ShowSaveFileDialog(Input input)
    {
        using var windowDismissalPause = App.Current.BrirenoWindow.PauseDismissal();

        var tcs = new TaskCompletionSource<Output>();

        try
        {
            using var dialog = new SaveFileDialog { Title = input.title };
            if (!string.IsNullOrEmpty(input.filename))
            {
                dialog.FileName = input.filename;
            }

            if (!string.IsNullOrEmpty(input.directoryPath))
            {
                dialog.InitialDirectory = input.directoryPath;
            }

            // A topmost owner form keeps the modal dialog above other windows and is disposed
            // afterwards.
            using var owner = new Form { TopMost = true };
            
            var result = dialog.ShowDialog(owner);
            
            tcs.SetResult( result == DialogResult.OK
                ? Output.Success(dialog.FileName)
                : Output.Cancelled);

        }
        catch (Exception e)
        {
            tcs.SetException(e);
        }

        return await tcs.Task;
    }
}
