/*
 * Acts as the entry point for application actions, tying together the repository, the icon cache
 * and the synchronizer that fills the repository. Most action methods parse an
 * "/Applications/<guid>" index path into an ApplicationId and throw ArgumentException if it is
 * malformed. If no application matches, they log an error and return a default. Discover populates
 * the index and only then starts a one-second timer. On each tick the timer maps running processes
 * to applications and sends the list over IPC to the main web view, but only when the set has
 * changed.
 */
using Brireno.IPC;
using static Brireno.IPC.Client;
using Brireno.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Path = System.IO.Path;
using System.Linq;
using System.Threading.Tasks;

#nullable enable

namespace Brireno.HostAPI.AppDiscovery;

[IDisposableGenerator.GenerateDispose]
internal partial class Service
{
    readonly Repository repository = new();

    private readonly IconStorage iconStorage;

    private readonly Synchronizer synchronizer;

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the handler runs off the
    /// caller's thread.
    /// </summary>
    private readonly System.Timers.Timer runningAppsTimer = new(TimeSpan.FromSeconds(1)) { AutoReset = true };
    /// <summary>
    /// Holds the set last sent successfully, used to skip ticks where nothing changed.
    /// </summary>
    private HashSet<string> lastRunningApplications = new();

    internal Service(bool enableDiagnosticMode = false)
    {
        var iconStorageBytesFilePath = Path.Combine(Paths.BrirenoAppData, "icons_cache.bin");
        this.iconStorage = new IconStorage(iconStorageBytesFilePath);
        synchronizer = new Synchronizer(repository, iconStorage, enableDiagnosticMode);

        // Subscribing here does not start the timer; Discover or ToggleRunningAppsTimer does that.
        runningAppsTimer.Elapsed += RunningAppsTimerElapsed;
    }

    /// <summary>
    /// First tries an exact path lookup in the repository. Otherwise it returns the first
    /// application whose executable folder contains executablePath, subfolders included. For
    /// example, an app at C:\Games\X\x.exe matches a running C:\Games\X\bin\helper.exe. The System
    /// and Windows folders are skipped, since they hold many unrelated executables.
    /// </summary>
    internal CollectedApplication? GetApplicationFromExecutablePath(string executablePath)
    {
        if (repository.TryGetByPath(executablePath, out var cachedApp))
        {
            return cachedApp;
        }
        
        var applications = GetAllApplications();
        
        foreach(var app in applications)
        {
            var appExecutablePath = app.AbsoluteExecutablePath;
            
            if (string.IsNullOrEmpty(appExecutablePath))
                continue;
            
            var appDirectory = Path.GetDirectoryName(appExecutablePath);
            
            if (string.IsNullOrEmpty(appDirectory))
                continue;
            
            if (System.Environment.SystemDirectory.Equals(appDirectory, StringComparison.OrdinalIgnoreCase) 
                || System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows).Equals(appDirectory, StringComparison.OrdinalIgnoreCase))
                continue;
            
            // The trailing separator stops C:\Games\X from matching C:\Games\X2\y.exe.
            var appDirectoryPrefix = Path.EndsInDirectorySeparator(appDirectory) ? appDirectory : appDirectory + Path.DirectorySeparatorChar;
            if (!executablePath.StartsWith(appDirectoryPrefix, StringComparison.OrdinalIgnoreCase))
                continue;
            
            // If another application installed in the same folder is running, the match is
            // ambiguous, so null is returned without trying other candidates.
            var hasOtherRunningAppInSameDirectory = applications
                .Any(otherApp => otherApp != app 
                    && !string.IsNullOrEmpty(otherApp.AbsoluteExecutablePath) 
                    && Path.GetDirectoryName(otherApp.AbsoluteExecutablePath) == appDirectory 
                    && otherApp.IsRunning());

            if (hasOtherRunningAppInSameDirectory)
                return null;
            
            return app;
        }
        
        return null;
    }

    internal List<CollectedApplication> GetAllApplications() => repository.GetSnapshot();

    /// <summary>
    /// Exact, case-sensitive comparison; the first match in snapshot order wins.
    /// </summary>
    internal CollectedApplication? GetApplicationFromDisplayName(string name) =>
        GetAllApplications().FirstOrDefault(a => a.DisplayName == name);

    internal CollectedApplication? GetApplicationById(string indexPath)
    {
        // A malformed path throws here, while an unknown but valid id returns null.
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        return repository.TryGetById(id, out var app) ? app : null;
    }

    internal async Task Discover()
    {
        // The timer starts only after the index is populated, so the first tick can match against
        // discovered applications.
        await synchronizer.DiscoverAndPopulateIndex();
        runningAppsTimer.Start();
    }

    internal void OpenApplication(string indexPath, bool foregroundIfRunning, bool minimizeIfForeground = false)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application to open with id {ApplicationId}", id);
            return;
        }
        app.BringToForegroundOrRun(foregroundIfRunning, minimizeIfForeground);
    }

    internal void Minimize(string indexPath)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application to minimize with id {ApplicationId}", id);
            return;
        }
        app.Minimize();
    }

    internal void OpenApplication(string indexPath, string file)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application to open with id {ApplicationId}", id);
            return;
        }
        app.Open(file);
    }

    internal string? GetPathFromIndex(string indexPath)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application with id {ApplicationId}", id);
            return null;
        }
        var executablePath = app?.AbsoluteExecutablePath;
        // Strips arguments and quotes so callers get a bare executable path.
        return string.IsNullOrEmpty(executablePath) ? null : GetRawAppPath(executablePath);
    }

    internal void RunAsAdministrator(string indexPath)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application to open with id {ApplicationId}", id);
            return;
        }
        app.RunAsAdministrator();
    }

    internal string RevealApplication(string indexPath)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application to reveal with id {ApplicationId}", id);
            return "Could not find application to reveal";
        }
        return app.Reveal();
    }

    internal string GetApplicationPath(string indexPath)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application to get path with id {ApplicationId}", id);
            return "Could not find application to get path";
        }
        return app.GetPath();
    }

    internal bool Terminate(string indexPath, bool force)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application to terminate with id {ApplicationId}", id);
            return false;
        }
        return app.Terminate(force);
    }

    internal async Task Restart(string indexPath)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application to restart with id {ApplicationId}", id);
            return;
        }
        await app.Restart();
    }

    public void Uninstall(string indexPath)
    {
        var id = ApplicationId.CreateFromIndexPathOrThrow(indexPath);
        if (!repository.TryGetById(id, out var app))
        {
            Serilog.Log.Error("Couldn't find application to uninstall with id {ApplicationId}", id);
            return;
        }
        app.Uninstall();
    }

    internal IWebView2ResourceProvider MakeIconImageProvider() => new PngIconDataProvider(repository, iconStorage);

    /// <summary>
    /// Trims the command, cuts it after the first ".exe" (ignoring case) and removes every quote.
    /// For example, "\"C:\App\a.exe\" --x" becomes C:\App\a.exe. A command without ".exe" is only
    /// trimmed and unquoted.
    /// </summary>
    private static string GetRawAppPath(string command)
    {
        command = command.Trim();
        var exeIndex = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
        if (exeIndex != -1)
            command = command[..(exeIndex + 4)];
        return command.Replace("\"", string.Empty);
    }
     
    internal void ToggleRunningAppsTimer(bool enabled)
    {
        runningAppsTimer.Enabled = enabled;
    }
    
    private void RunningAppsTimerElapsed(object? sender, EventArgs e)
    {
        // Skips work while the app is shutting down.
        if (App.Current.IsShuttingDown) return;
        
        var runningApps = GetRunningApplications();
        var currentRunningApplications = runningApps.Select(app => app.path).ToHashSet();
        
        // Comparing as sets ignores order and collapses duplicates from several processes of one
        // application.
        if (currentRunningApplications.SetEquals(lastRunningApplications))
            return;
        
        try
        {
            IPC.Client.General.RunningApplicationsUpdate(new IPC.Client.General.RunningApplicationsUpdateRequestInput(runningApps, showIndicators: true), WebViewIdentifier.Main);
            // Updated only after a successful send, so a failed update is retried on the next
            // tick.
            lastRunningApplications = currentRunningApplications;
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to update running applications");
        }
    }
    
    /// <summary>
    /// Resolves every process's full path by PID and drops processes whose path could not be read.
    /// Each remaining path is mapped through GetApplicationFromExecutablePath, and unmatched
    /// processes are dropped. Two processes of the same application yield two entries.
    /// </summary>
    internal List<IPC.Client.General.RunningApplicationWithHidden> GetRunningApplications()
    {
        return Process.GetProcesses()
            .Select(process => ProcessExtensions.GetFullPath((uint)process.Id))
            .Where(s => !string.IsNullOrEmpty(s))
            .ToList()
            .Select(path =>
            {
                var app = GetApplicationFromExecutablePath(path);
                return app == null ? null : new IPC.Client.General.RunningApplicationWithHidden(app.Id.IndexPath, false);
            })
            .Where(app => app != null)
            .ToList()!;
    }

    #region IDisposable

    /// <summary>
    /// Runs when the generated Dispose is called: the icon background worker is stopped before the
    /// synchronizer is disposed.
    /// </summary>
    [IDisposableGenerator.CallOnDispose]
    private void DisposeSynchronizer()
    {
        iconStorage.StopBackgroundWorker();
        synchronizer.Dispose();
    }

    [IDisposableGenerator.CallOnDispose]
    private void DisposeRunningAppsTimer()
    {
        // Stopped before disposal so no further Elapsed events are queued.
        runningAppsTimer.Stop();
        runningAppsTimer.Dispose();
    }

    #endregion

}
