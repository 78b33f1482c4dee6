/*
 * Flips Explorer's hidden-files setting for the current user by rewriting the Hidden DWORD under
 * the Explorer Advanced key. It then refreshes the open Explorer shell windows so the change
 * shows. Any failure, including a missing key or a non-integer value, is logged and replaced by a
 * generic exception.
 */
using Microsoft.Win32;
using Serilog;

namespace Brireno.IPC.Handlers.FileSystem;

[IPCHandler]
internal class ToggleHiddenFilesRequestHandler: IToggleHiddenFilesRequestHandler
{
    public static Task Handle(Source _)
    {
        try
        {
            using var explorerKey = Microsoft.Win32.Registry.CurrentUser
                .OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Advanced", true)
                ?? throw new InvalidOperationException("Registry sub key not found: Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Advanced");

            // A missing Hidden value comes back as null and, like any non-int type, falls into the
            // throwing arm.
            var isEnabled = explorerKey.GetValue("Hidden") switch
            {
                int value => value,
                var other => throw new InvalidOperationException($"Registry value: {"Hidden"} for key: {"Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Advanced"} not an int {other}")
            };

            // A value of 1 becomes 2, and any other integer, such as 2 or 0, becomes 1.
            var newValue = isEnabled == 1 ? 2 : 1;
            explorerKey.SetValue("Hidden", newValue, RegistryValueKind.DWord);

            RefreshExplorer();
            return Task.CompletedTask;
        }
        catch (Exception e)
        {
            Log.Error(e, $"Failed to toggle hidden files");
            throw new Exception("Failed to toggle hidden files");
        }
    }

    private static void RefreshExplorer()
    {
        var shellType = Type.GetTypeFromProgID("Shell.Application")
                        ?? throw new InvalidOperationException("Failed to obtain shell type");
        dynamic shell = Activator.CreateInstance(shellType, true)
                        ?? throw new InvalidOperationException($"Failed to obtain shell for type: {shellType}");
        try
        {
            foreach (var window in shell.Windows())
            {
                // Only windows whose host path ends in explorer.exe, ignoring case, are refreshed.
                if (((string)window.FullName).EndsWith("\\explorer.exe", StringComparison.InvariantCultureIgnoreCase))
                {
                    window.Refresh();
                }
            }
        }
        finally
        {
            // This sits in finally so the shell COM object is released even if enumeration throws.
            global::System.Runtime.InteropServices.Marshal.ReleaseComObject(shell);
        }
    }
}
