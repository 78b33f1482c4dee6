using System.Diagnostics;

namespace Brireno.IPC.Handlers.Brireno;

using Serilog;
using Utils;

[IPCHandler]
internal class RestartRequestHandler : IRestartRequestHandler
{
    /// <summary>
    /// Tries to restart the current app by shutting down the current process first.
    /// A background PowerShell process waits for it to exit and then launches the new instance.
    /// </summary>
    public static Task Handle(Source _)
    {
        // The relaunch uses the package family name, which only exists for packaged apps.
        if (!Msix.IsPackaged)
        {
            Log.Warning("Cannot restart non packaged application, skipping...");
            throw new Exception("Cannot restart non packaged application");
        }

        Log.Information("Will restart application as requested");

        try
        {
            // The script first waits up to 60 seconds for this process to exit, then launches the
            // packaged app by its family name.
            var script = new[]
            {
                $"Wait-Process {(global::System.Environment.ProcessId)} -Timeout 60 -ErrorAction Stop",
                $"Start-Process 'shell:AppsFolder\\{Windows.ApplicationModel.Package.Current.Id.FamilyName}!Brireno'"
            };

            // WARNING: The '-ErrorAction Stop' is important: a failed or timed-out wait stops the script,
            // so Start-Process never runs while this process still holds the single-instance mutex.
            var arguments = $"-NoProfile -ExecutionPolicy Bypass {string.Join(';', script)}";

            var relaunchProcess = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = Utils.Paths.PowerShell,
                    Arguments = arguments,
                    UseShellExecute = false,
                    CreateNoWindow = true
                }
            };

            try
            {
                bool processStarted = relaunchProcess.Start();

                // Shutdown is queued whether or not the helper started, so the app exits either
                // way.
                App.Current.Dispatcher.InvokeAsync(App.Current.Shutdown);

                if (processStarted)
                {
                    // this should remain in memory and run the background PowerShell command. If the new Brireno process is not
                    // launched correctly, this would log an error!
                    Task.Run(async () =>
                    {
                        await relaunchProcess.WaitForExitAsync();
                        Log.Error("Application didn't restart - re-launch process ended with {ExitCode}",
                            relaunchProcess.ExitCode);
                    });
                }
                else
                {
                    Log.Error("Failed to kick off application restart process. App will shutdown anyways.");

                    // Caught by the outer handler below and rethrown as a generic failure.
                    throw new Exception("Failed to restart application - but it will shutdown anyways.");
                }
            }
            finally
            {
                // Dispose runs while the background task may still await the process.
                relaunchProcess.Dispose();
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to restart app");
            throw new Exception("Failed to restart application");
        }

        return Task.CompletedTask;
    }
}
