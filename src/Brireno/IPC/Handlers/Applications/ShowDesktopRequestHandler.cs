/*
 * Toggles the desktop through the Windows Shell COM object, running on the WPF dispatcher thread.
 */
using System.Threading.Tasks;
using System.Windows;
using Serilog;

namespace Brireno.IPC.Handlers.Applications
{

    /// <summary>
    /// Handles request to show the desktop.
    /// </summary>
    [IPCHandler]
    internal class ShowDesktopRequestHandler : IShowDesktopRequestHandler, IRequestHandler<Source>
    {
        public static Task Handle(Source source) => Application.Current.Dispatcher.InvokeAsync(() =>
        {
            object? app = null;

            try
            {
                // Created late-bound from the ProgID; a missing type or instance throws, so the
                // catch below logs it.
                Type shellType = Type.GetTypeFromProgID("Shell.Application") ?? throw new InvalidOperationException("Failed to obtain shell type");
                app = Activator.CreateInstance(shellType, true) ?? throw new InvalidOperationException($"Failed to obtain shell for type: {shellType}");

                // Dynamic dispatch reaches ToggleDesktop without a compiled interop type.
                dynamic shell = app;
                shell.ToggleDesktop();
            }
            catch (Exception e)
            {
                Log.Error(e, "Failed to show desktop");
                // The cause is logged and replaced with a generic exception, which faults the
                // returned dispatcher task.
                throw new Exception("Failed to show desktop");
            }
            finally
            {
                // Runs whether or not the toggle succeeded, so the COM reference is always
                // released.
                if (app is not null)
                    global::System.Runtime.InteropServices.Marshal.ReleaseComObject(app);
            }

            return Task.CompletedTask;
        }).Task;
    }

}
