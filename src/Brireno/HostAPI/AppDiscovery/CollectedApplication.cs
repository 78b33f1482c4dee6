/*
 * Defines the shared shape of a discovered application: each concrete kind supplies its own
 * launch, elevated launch, reveal and executable path, while this base record handles
 * running-state checks, closing and restarting through the process ids from GetProcessIds. Restart
 * chains Terminate, a short poll, a forced kill of leftovers and then Open.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CsBindgen;

namespace Brireno.HostAPI.AppDiscovery;

internal abstract record CollectedApplication(
    string DisplayName,
    ApplicationId Id,
    PwaApp? Pwa,
    ApplicationKind Kind = ApplicationKind.Application,
    string? Publisher = null)
{
    internal virtual string GetPath() => AbsoluteExecutablePath;

    internal abstract void Open();

    internal abstract void Open(string args);

    internal abstract void RunAsAdministrator();

    internal abstract string Reveal();

    /// <summary>
    /// The default uninstall only opens the Settings apps page and completes at once, so the user
    /// finishes the removal there.
    /// </summary>
    internal virtual Task Uninstall()
    {
        NativeMethods.ShellExecute("ms-settings:appsfeatures", null, NativeMethods.ShellExecuteOp.open);
        return Task.CompletedTask;
    }

    internal abstract string? AbsoluteExecutablePath { get; }

    internal bool IsRunning()
    {
        var pids = this.GetProcessIds().ToList();
        return pids.Any();
    }

    /// <summary>
    /// With force each process is killed; otherwise only processes with a main window are asked to
    /// close it, and those without one are skipped. The forced path returns true unless Kill
    /// throws.
    /// </summary>
    internal bool Terminate(bool force)
    {
        var success = true;
        var pids = this.GetProcessIds();
        if (force)
        {
            foreach (var pid in pids)
            {
                var process = Process.GetProcessById((int)pid);
                process.Kill();
            }
        }
        else
        {
            foreach (var pid in pids)
            {
                var process = Process.GetProcessById((int)pid);
                if (process.MainWindowHandle != IntPtr.Zero)
                {
                    success = success && NativeContext.CloseWindow(process.MainWindowHandle);
                }
            }
        }
        return success;
    }

    internal async Task Restart()
    {
        var pids = this.GetProcessIds();
        Terminate(false);
        // Polls at most three times, 300 ms apart, so a slow shutdown gets roughly a second before
        // being killed.
        for (var i = 0; i < 3; i++)
        {
            pids = this.GetProcessIds();
            if (!pids.Any())
            {
                break;
            }
            await Task.Delay(300);
        }
        foreach (var pid in pids)
        {
            try
            {
                // A process can exit between the poll and this call, so failures here are ignored.
                Process.GetProcessById((int)pid).Kill();
            }
            catch (Exception)
            {
                // ignore
            }
        }
        Open();
    }
}
