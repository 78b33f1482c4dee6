/*
 * Collects the file-system paths of items selected in the shell's open windows and returns them as
 * an array of items. It creates the Shell.Application COM object through late binding, walks every
 * window in its Windows() collection and reads each window's Document.SelectedItems(). Any failure
 * during this walk aborts the whole request rather than skipping the window. The shell object is
 * released in all cases.
 */
using System.Runtime.InteropServices;
using Brireno.IPC;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class GetSelectedItemsRequestHandler : IGetSelectedItemsRequestHandler<GetSelectedItemsRequestHandler.Output> {
    internal sealed record Output(Item[] items);

    internal sealed record Item(string path);

    public static Task<GetSelectedItemsRequestHandler.Output> Handle(Source source) {
        List<string> paths = [];
        dynamic? shell = null;

        try {
            var shellType = Type.GetTypeFromProgID("Shell.Application") ?? throw new InvalidOperationException("Failed to obtain shell type");
            // The second argument lets the activator use a non-public constructor.
            shell = Activator.CreateInstance(shellType, true) ?? throw new InvalidOperationException($"Failed to obtain shell for type: {shellType}");
            dynamic windhows = shell.Windows();

            // The window count is read once before the loop.
            for (int windowIndex = 0, windowCount = (int)windhows.Count; windowIndex < windowCount; windowIndex++) {
                dynamic window = windhows.Item(windowIndex);
                dynamic selectedItems = window.Document.SelectedItems();

                for (var i = 0; i < selectedItems.Count; i++) {
                    dynamic item = selectedItems.Item(i);

                    // Items that come back null are skipped, so the result can be shorter than the
                    // selection count.
                    if (item is not null) {
                        paths.Add((string)item.Path);
                    }
                }
            }
        }
        catch (Exception e) {
            Serilog.Log.Error(e, "Get Selected Items failed");
            // The original error is only logged. Callers receive this generic message instead.
            throw new Exception("Failed to get selected items from explorer");
        }
        finally {
            if (shell != null) {
                Marshal.ReleaseComObject(shell);
            }
        }

        // Paths keep their window-then-item order. The same path selected in two windows appears
        // twice.
        return Task.FromResult(new Output(paths.Select(s => new Item(s)).ToArray()));
    }
}
