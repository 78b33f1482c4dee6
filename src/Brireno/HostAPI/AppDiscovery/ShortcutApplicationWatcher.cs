/*
 * Keeps the repository's shortcut apps current while the program runs. One file watcher per
 * existing source folder reports shortcut files, and each event becomes repository calls and then
 * application events for the callback. Created, changed and renamed files are read again through
 * DelayedCollect on a thread-pool task, while deletions go straight to Removed. Nothing is
 * reported until Watch enables the watchers, and disposing detaches the handlers before disposing
 * the watchers.
 */
using System.IO;
using IDisposableGenerator;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Watches the shortcut folders the collector scans (desktops and Start Menus) and keeps the
/// shortcut apps of the repository in step with created, changed, renamed and deleted shortcuts.
/// </summary>
[GenerateDispose(false)]
internal partial class ShortcutApplicationWatcher : IApplicationsWatcher
{
    private readonly Repository repository;
    private readonly IconStorage iconStorage;
    private readonly IApplicationsWatcher.ApplicationEvent onApplicationEvent;
    /// <summary>
    /// Only folders that existed when the instance was built get a watcher; a folder created later
    /// is not watched.
    /// </summary>
    private readonly List<FileSystemWatcher> watchers = [];

    internal ShortcutApplicationWatcher(Repository repository, IconStorage iconStorage, IApplicationsWatcher.ApplicationEvent onApplicationEvent)
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        this.onApplicationEvent = onApplicationEvent;

        foreach (var (folderPath, depth) in ShortcutApplicationBuilder.SourcePaths)
        {
            // Missing folders are skipped because FileSystemWatcher's constructor throws for a
            // directory that does not exist.
            if (string.IsNullOrEmpty(folderPath) || !Directory.Exists(folderPath))
                continue;

            // IncludeSubdirectories is a plain flag, so any depth above zero watches the whole
            // tree, not just that many levels.
            var watcher = new FileSystemWatcher(folderPath)
            {
                IncludeSubdirectories = depth > 0,
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite,
            };
            foreach (var extension in ShortcutApplicationBuilder.SourceExtensions)
                watcher.Filters.Add("*" + extension);

            watcher.Created += OnShortcutCreated;
            watcher.Changed += OnShortcutChanged;
            watcher.Renamed += OnShortcutRenamed;
            watcher.Deleted += OnShortcutDeleted;
            watchers.Add(watcher);
        }
    }

    /// <summary>
    /// Until this runs no events are raised, so changes made before it are not reported.
    /// </summary>
    public void Watch() => watchers.ForEach(watcher => watcher.EnableRaisingEvents = true);

    private static string? ShortcutExtension(string path)
    {
        // Lowercased, so "App.LNK" and "app.lnk" give the same extension; null when it is none of
        // the source extensions.
        var extension = Path.GetExtension(path).ToLowerInvariant();
        return ShortcutApplicationBuilder.SourceExtensions.Contains(extension) ? extension : null;
    }

    /// <summary>
    /// Reads the shortcut on an STA thread after a short delay, so that the writer has finished
    /// with the file; the handlers then run off the watcher thread and log their own errors.
    /// </summary>
    private static void DelayedCollect(string path, Action<(CollectedLink Metadata, Func<IconStorage.Icon?> GetIcon)?> handler)
    {
        // The task is not awaited, so the watcher thread returns at once and several handlers can
        // run together on the thread pool. Exceptions are caught inside because nothing observes
        // the task.
        _ = Task.Run(async () =>
        {
            try
            {
                await Task.Delay(500);
                // A path whose extension is no shortcut type gives null without the file being
                // read, and the handler treats that as no shortcut app.
                var shortcut = ShortcutExtension(path) is { } extension
                    ? STACOMDispatcher.InvokeOnSTA(() => ShortcutApplicationsCollector.CollectFromShortcut(path, extension))
                    : null;
                handler(shortcut);
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error handling shortcut change {Path}", path);
            }
        });
    }

    private void OnShortcutCreated(object source, FileSystemEventArgs e)
    {
        DelayedCollect(e.FullPath, shortcut =>
        {
            // Nothing happens when the file gave no app or no icon loader.
            if (shortcut is not ({ } link, { } getIcon))
                return;

            // Null means another shortcut of the same app stays the primary one.
            if (repository.Add(link) is null)
                return;

            Installed(link, getIcon);
        });
    }

    private void OnShortcutChanged(object source, FileSystemEventArgs e)
    {
        DelayedCollect(e.FullPath, shortcut =>
        {
            // A shortcut that no longer leads to an app is handled as deleted.
            if (shortcut is not ({ } link, { } getIcon))
            {
                Removed(e.FullPath);
                return;
            }

            // One update can both drop an app and announce another, so the uninstall is raised
            // before the install.
            var result = repository.UpdateShortcut(link);
            if (result.DeletedAppId is { } deletedAppId)
                onApplicationEvent(new IApplicationsWatcher.UninstalledEvent(deletedAppId));
            if (result.ChangedPrimaryShortcut is { } changed)
                Installed(changed, getIcon);
        });
    }

    private void OnShortcutRenamed(object source, RenamedEventArgs e)
    {
        // Taken from the old name before the delay. A rename from a name without a shortcut
        // extension is then handled as a newly added shortcut.
        var wasShortcut = ShortcutExtension(e.OldFullPath) is not null;
        DelayedCollect(e.FullPath, shortcut =>
        {
            if (shortcut is not ({ } link, { } getIcon))
            {
                // Renamed to something that is no shortcut app.
                if (wasShortcut)
                    Removed(e.OldFullPath);
                return;
            }

            if (!wasShortcut)
            {
                if (repository.Add(link) is not null)
                    Installed(link, getIcon);
                return;
            }

            if (repository.RenameShortcut(e.OldFullPath, link) is { } renamed)
                Installed(renamed, getIcon);
        });
    }

    private void OnShortcutDeleted(object source, FileSystemEventArgs e)
    {
        // There is no delay or read because the file is gone; only its path goes to the
        // repository.
        _ = Task.Run(() =>
        {
            try
            {
                Removed(e.FullPath);
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error handling shortcut deletion {Path}", e.FullPath);
            }
        });
    }

    private void Installed(CollectedApplication app, Func<IconStorage.Icon?> getIcon)
    {
        // The icon task is registered under the app's Guid before the event goes out.
        iconStorage.RegisterExtractionTask(app.Id.Guid, getIcon);
        Log.Information("Shortcut app installed or updated: {Name}", app.DisplayName);
        onApplicationEvent(new IApplicationsWatcher.InstalledOrUpdatedEvent(app.Id, app.DisplayName));
    }

    /// <summary>
    /// The app goes when its last shortcut goes; otherwise its next shortcut becomes the primary.
    /// </summary>
    private void Removed(string shortcutPath)
    {
        // Null when the repository holds no app for this path, and nothing is reported then.
        if (repository.RemoveShortcut(shortcutPath) is not { } result)
            return;

        // With no shortcut left the app is uninstalled. With one left, an update is raised only
        // when the repository reports that the primary shortcut changed.
        if (result.PrimaryShortcut is null)
        {
            Log.Information("Shortcut app uninstalled: {Path}", shortcutPath);
            onApplicationEvent(new IApplicationsWatcher.UninstalledEvent(result.AppId));
        }
        else if (result.Changed)
        {
            onApplicationEvent(new IApplicationsWatcher.InstalledOrUpdatedEvent(result.AppId, result.PrimaryShortcut.DisplayName));
        }
    }

    /// <summary>
    /// Runs on dispose. The handlers are detached first so the watchers call back no further,
    /// though delayed tasks that have already started still run.
    /// </summary>
    [CallOnDispose]
    private void DisposeWatchers()
    {
        foreach (var watcher in watchers)
        {
            watcher.Created -= OnShortcutCreated;
            watcher.Changed -= OnShortcutChanged;
            watcher.Renamed -= OnShortcutRenamed;
            watcher.Deleted -= OnShortcutDeleted;
            watcher.Dispose();
        }
    }
}
