/*
 * Answers windowManagement.getActiveWindow with a Window for the last foreground window that
 * NativeContext recorded. The Window is built by the CreateWindowInfo helper that the
 * windows-on-desktop handler also uses.
 */
using Windows.Win32.Foundation;

namespace Brireno.IPC.Handlers.WindowManagement;

[IPCHandler]
internal class GetActiveWindowRequestHandler : IGetActiveWindowRequestHandler<Window>
{
    public static Task<Window> Handle(Source source)
    {
        var foregroundWindow = NativeContext.GetLastForegroundWindow();

        // With no recorded foreground window, the Window has empty Id and DesktopId, and its other
        // properties keep their defaults, so Bounds and Application are null.
        if (foregroundWindow == null)
        {
            return Task.FromResult(new Window
                { Id = "", DesktopId = "" });
        }

        // The raw handle value is wrapped in an HWND, because that is the type the shared builder
        // takes.
        var window = GetWindowsOnActiveDesktopRequestHandler.CreateWindowInfo(
            new HWND(foregroundWindow.Value),
            true);

        return Task.FromResult(window);
    }
}
