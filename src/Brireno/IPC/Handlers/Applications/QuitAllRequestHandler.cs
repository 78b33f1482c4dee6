/*
 * Closes every visible window except those owned by excluded processes. The request's exclusions
 * become a set of process ids. A path entry adds all ids of the discovered application, and a
 * frontmost entry adds the owner of the last foreground window. Windows are then filtered by owner
 * and closed one at a time.
 */
using System.Threading.Tasks;

using Brireno.HostAPI;
using Brireno.HostAPI.AppDiscovery;

using Windows.Win32.Foundation;

using static Brireno.IPC.Handlers.Applications.QuitAllRequestHandler;
using CsBindgen;

namespace Brireno.IPC.Handlers.Applications;

/// <summary>
/// Handles request to quit all applications.
/// </summary>
[IPCHandler]
internal class QuitAllRequestHandler : IQuitAllRequestHandler<Input>
{
    public static Task Handle(Input input, Source source)
    {
        uint[] visibleWindows = NativeContext.EnumerateVisibleWindows();
        var processesToExclude = new HashSet<uint>();

        foreach (ExcludedApp excludedApp in input.ExcludedApps)
        {
            if (excludedApp.Type == ExcludeType.path)
            {
                // An id the discovery service does not know is skipped, so it excludes nothing.
                CollectedApplication? app = App.Current.HostApi.AppDiscoveryService.GetApplicationById(excludedApp.Value);
                if (app is not null)
                {
                    processesToExclude.UnionWith(app.GetProcessIds());
                }
            }

            if (excludedApp.Type == ExcludeType.frontmost)
            {
                // Read when the request runs; if no foreground window is recorded, nothing is
                // added.
                nint? lastForegroundWindow = NativeContext.GetLastForegroundWindow();
                if (lastForegroundWindow.HasValue)
                {
                    processesToExclude.Add(NativeMethods.GetWindowThreadProcessId((HWND)lastForegroundWindow.Value));
                }
            }
        }

        IEnumerable<uint> windowsToClose;

        // With no exclusions the filter is skipped, which avoids one process-id lookup per window.
        if (processesToExclude.Count == 0)
        {
            windowsToClose = visibleWindows;
        }
        else
        {
            windowsToClose = visibleWindows.Where(window =>
            {
                uint processId = NativeMethods.GetWindowThreadProcessId((HWND)(nint)window);
                return !processesToExclude.Contains(processId);
            });
        }

        foreach (uint window in windowsToClose)
        {
            // The close result is discarded, so a window that fails to close does not stop the
            // loop.
            _ = NativeContext.CloseWindow((nint)window);
        }

        return Task.CompletedTask;
    }

    internal sealed record Input(ExcludedApp[] ExcludedApps);

    internal record ExcludedApp(ExcludeType Type, string Value);
}
