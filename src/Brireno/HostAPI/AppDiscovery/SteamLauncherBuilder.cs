/*
 * Finds installed Steam games, watches Steam library folders for manifest changes, and keeps an
 * index server in step with a repository of discovered applications. At startup, Synchronizer
 * fills a fresh repository from several collectors, sends every entry to the index, swaps the
 * fresh repository into the live one, and then creates and starts the launcher watchers. Because
 * the Steam watcher's constructor reads the repository snapshot to find the Steam install, it is
 * created only after the swap. Each watcher edits the shared repository and then calls
 * OnApplicationChange, which re-reads the repository and pushes the change to the index.
 */
using System.Diagnostics;
using System.IO;
using IDisposableGenerator;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

static class SteamLauncherBuilder
{
    internal static IEnumerable<CollectedApplication> Collect(Repository repository, IconStorage iconStorage)
    {
        // Collect is an iterator, so both readers run, and existing entries are replaced, only on
        // the first call to MoveNext and not when Collect is called.
        List<CollectedGameWithIconPaths<CollectedLink>> manifestGames = SteamManifestReader.ReadInstalledGames(repository);
        List<CollectedGameWithIconPaths<CollectedLink>> registryGames = SteamRegistryReader.ReadInstalledGames(repository);

        // Manifest results come before registry results, and DeduplicateCollected splits the apps
        // into ones matching stored entries, which are replaced below, and new ones, which are
        // added in the loop further down.
        List<CollectedGameWithIconPaths<CollectedLink>> combined = [.. manifestGames, .. registryGames];
        (List<CollectedApplication> deduplicatedItems, List<CollectedLink> newItems) = GameLauncherHelpers.DeduplicateCollected(combined.Select(g => g.App).ToList(), repository, "Steam");

        foreach (CollectedApplication item in deduplicatedItems)
        {
            // The with-expression copies the record and forces Kind and Publisher;
            // OnManifestDeleted selects Steam games by exactly these two values, so changing them
            // would hide these games from uninstall detection.
            CollectedApplication updated = item with { Kind = ApplicationKind.Game, Publisher = "Steam" };
            repository.Replace(updated);
        }

        // This method is a lazy iterator. Nothing is added or registered until the caller
        // enumerates it, and each new game is stored before it is yielded. Of a game both readers
        // found, the first (manifest) entry is kept, with its icon paths.
        foreach (CollectedGameWithIconPaths<CollectedLink> item in combined.Where(g => newItems.Contains(g.App)).DistinctBy(g => g.App))
        {
            repository.Add(item.App);
            // Icon extraction is registered as a deferred delegate keyed by the app's Guid, not
            // run here.
            iconStorage.RegisterExtractionTask(item.App.Id.Guid, () =>
            {
                // ExtractIcon returns icon bytes; when none are found the delegate returns null,
                // otherwise it wraps the bytes with a null second value.
                byte[]? coverPath = GameLauncherHelpers.ExtractIcon(item.IconPaths);
                return coverPath is null ? null : new(coverPath, null);
            });
            yield return item.App;
        }
    }
}

[GenerateDispose(false)]
partial class SteamApplicationWatcher : IApplicationsWatcher
{
    readonly Repository repository;
    readonly IconStorage iconStorage;
    readonly IApplicationsWatcher.ApplicationEvent onApplicationEvent;
    /// <summary>
    /// Holds one watcher per existing steamapps folder; it stays empty if the constructor returns
    /// early, which makes Watch and disposal no-ops.
    /// </summary>
    readonly List<FileSystemWatcher> watchers = [];
    /// <summary>
    /// Set only once the executable path is known, and before any watcher exists, so the event
    /// handlers never see it unset.
    /// </summary>
    private readonly string launcherExecutablePath;
    internal SteamApplicationWatcher(Repository repository, IconStorage iconStorage, IApplicationsWatcher.ApplicationEvent onApplicationEvent)
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        this.onApplicationEvent = onApplicationEvent;

        // Picks the first snapshot entry whose display name contains "Steam", ignoring case; with
        // no match the watcher stays idle.
        CollectedApplication? steamApp = repository.GetSnapshot().FirstOrDefault(app => app.DisplayName.Contains("Steam", StringComparison.OrdinalIgnoreCase));
        if (steamApp is null)
            return;

        string executablePath = steamApp.AbsoluteExecutablePath;
        if (string.IsNullOrWhiteSpace(executablePath))
            return;

        // The stored path can be a full command line, so only its executable part is kept before
        // the directory is taken from it.
        executablePath = GameLauncherHelpers.ExtractExecutablePathFromCommandLine(executablePath);

        this.launcherExecutablePath = executablePath;
        string? steamDir = Path.GetDirectoryName(executablePath);
        if (string.IsNullOrWhiteSpace(steamDir))
            return;

        // The install directory comes first, followed by any extra library folders listed in
        // libraryfolders.vdf.
        List<string> steamFolders = [steamDir];
        string libraryFoldersFile = Path.Combine(steamDir, "steamapps", "libraryfolders.vdf");
        if (File.Exists(libraryFoldersFile))
        {
            var folders = SteamManifestReader.ReadLibraryManifest(libraryFoldersFile);
            steamFolders.AddRange(folders);
        }

        foreach (string folder in steamFolders)
        {
            string libraryGamesFolder = Path.Combine(folder, "steamapps");
            if (!Directory.Exists(libraryGamesFolder))
                continue;

            // Only file-name events on appmanifest_*.acf files are raised, so edits to a
            // manifest's contents fire nothing.
            var watcher = new FileSystemWatcher
            {
                Path = libraryGamesFolder,
                Filter = "appmanifest_*.acf",
                NotifyFilter = NotifyFilters.FileName
            };
            watcher.Created += OnManifestCreated;
            watcher.Renamed += OnManifestRenamed;
            watcher.Deleted += OnManifestDeleted;
            watchers.Add(watcher);
        }
    }

    /// <summary>
    /// The constructor only prepares the watchers; events start after this call.
    /// </summary>
    public void Watch() => watchers.ForEach(watcher => watcher.EnableRaisingEvents = true);

    void OnManifestCreated(object source, FileSystemEventArgs e)
    {
        // The parser returns null when the path has no directory, and the result callback treats
        // null as nothing to do.
        GameLauncherHelpers.DelayedProcessManifest<CollectedGameWithIconPaths<CollectedLink>>(e.FullPath, "installed", path =>
        {
            string? folderPath = Path.GetDirectoryName(path);
            return folderPath == null ? null : SteamManifestReader.ParseManifest(path, folderPath, launcherExecutablePath);
        }, result =>
        {
            if (result is null)
                return;

            // When Add returns null, the handler stops here, so no icon task, log line or event is
            // produced.
            CollectedApplication? addedApp = repository.Add(result.App);
            if (addedApp is null)
                return;

            iconStorage.RegisterExtractionTask(result.App.Id.Guid, () =>
            {
                byte[]? coverPath = GameLauncherHelpers.ExtractIcon(result.IconPaths);
                return coverPath is null ? null : new(coverPath, null);
            });
            Log.Information("Steam game installed: {Name}", result.App.DisplayName);
            onApplicationEvent.Invoke(new IApplicationsWatcher.InstalledOrUpdatedEvent(result.App.Id, result.App.DisplayName));
        });
    }

    void OnManifestRenamed(object source, RenamedEventArgs e)
    {
        GameLauncherHelpers.DelayedProcessManifest<CollectedGameWithIconPaths<CollectedLink>>(e.FullPath, "installed or updated", path =>
        {
            string? folderPath = Path.GetDirectoryName(path);
            return folderPath == null ? null : SteamManifestReader.ParseManifest(path, folderPath, launcherExecutablePath);
        }, result =>
        {
            if (result is null)
                return;

            // A rename may bring in a new manifest or rewrite a known one, so Add is tried first
            // and Replace is the fallback; if both return null, nothing further happens.
            CollectedApplication? addedApp = repository.Add(result.App);
            addedApp ??= repository.Replace(result.App);
            if (addedApp is null)
                return;
            
            iconStorage.RegisterExtractionTask(result.App.Id.Guid, () =>
            {
                byte[]? coverPath = GameLauncherHelpers.ExtractIcon(result.IconPaths);
                return coverPath is null ? null : new(coverPath, null);
            });
            Log.Information("Steam game installed or updated: {Name}", result.App.DisplayName);
            onApplicationEvent.Invoke(new IApplicationsWatcher.InstalledOrUpdatedEvent(result.App.Id, result.App.DisplayName));
        });
    }

    /// <summary>
    /// The deleted file is not parsed. Instead all manifests are read again on the thread pool, and
    /// any stored Steam game missing from the fresh set is removed. Errors are logged because
    /// nothing observes this task.
    /// </summary>
    void OnManifestDeleted(object source, FileSystemEventArgs e)
    {
        _ = Task.Run(() =>
        {
            try
            {
                List<CollectedApplication> existingGames = repository.GetSnapshot(app => app is { Kind: ApplicationKind.Game, Publisher: "Steam" });

                List<CollectedGameWithIconPaths<CollectedLink>> validGames = SteamManifestReader.ReadInstalledGames(repository);
                (List<CollectedApplication> deduplicatedVersion, _) = GameLauncherHelpers.DeduplicateCollected(validGames.Select(g => g.App).ToList(), repository, "Steam");
                HashSet<ApplicationId> validGameIds = new(deduplicatedVersion.Select(g => g.Id));

                foreach (CollectedApplication game in existingGames)
                {
                    if (!validGameIds.Contains(game.Id))
                    {
                        repository.RemoveById(game.Id);
                        Log.Information("Steam game uninstalled: {Name}", game.DisplayName);
                        onApplicationEvent.Invoke(new IApplicationsWatcher.UninstalledEvent(game.Id));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error handling Steam game deletion");
            }
        });
    }

    /// <summary>
    /// The generated Dispose calls this; handlers are detached before each watcher is disposed.
    /// </summary>
    [CallOnDispose]
    void DisposeWatchers()
    {
        foreach (FileSystemWatcher watcher in watchers)
        {
            watcher.Created -= OnManifestCreated;
            watcher.Renamed -= OnManifestRenamed;
            watcher.Deleted -= OnManifestDeleted;
            watcher.Dispose();
        }
    }
}

[GenerateDispose(false)]
partial class Synchronizer
{
    /// <summary>
    /// The reason only appears in the error log written by UpdateIndex.
    /// </summary>
    enum PopulateIndexReason
    {
        Initial,
        Update
    }

    readonly Repository repository;
    readonly IconStorage iconStorage;
    readonly List<IApplicationsWatcher> watchers = [];
    readonly bool _enableDiagnosticMode;

    /// <summary>
    /// The MSIX and shortcut watchers exist from construction, but they are started only at the end
    /// of DiscoverAndPopulateIndex, together with the launcher watchers.
    /// </summary>
    internal Synchronizer(Repository repository, IconStorage iconStorage, bool enableDiagnosticMode = false)
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        _enableDiagnosticMode = enableDiagnosticMode;

        watchers.Add(new MsixApplicationWatcher(repository, iconStorage, OnApplicationChange));
        watchers.Add(new ShortcutApplicationWatcher(repository, iconStorage, OnApplicationChange));
    }

    internal async Task DiscoverAndPopulateIndex()
    {
        // Collection fills a separate repository, so the live one is unchanged until the swap
        // below.
        Repository newRepository = CollectApplications(iconStorage);
        if (_enableDiagnosticMode)
        {
            List<CollectedApplication> applications = newRepository.GetSnapshot();
            Log.Verbose("[app-discovery] Discovered {Count} applications during startup:{Description}", applications.Count, string.Join(Environment.NewLine, applications.Select(app => $"\t{app.DisplayName} - {app.Kind} - {app.Id}")));
        }
        IPC.Client.Indexer.Entry[] entries = newRepository.GetSnapshot().Select(application => MakeEntry(application)).ToArray();

        // Logs one line per content type; for example, 40 apps and 5 games give two lines.
        foreach (var group in entries.GroupBy(entry => entry.contentType).Select(entries => new { entries.Key, Count = entries.Count() }).ToList())
            Serilog.Log.Information("Indexing {Count} {Type} items", group.Count, group.Key);

        await UpdateIndex(entries, [], PopulateIndexReason.Initial);
        // UpdateIndex swallows its own errors, so the swap happens even if indexing failed.
        repository.Swap(newRepository);

        watchers.Add(new SteamApplicationWatcher(repository, iconStorage, OnApplicationChange));
        watchers.Add(new EpicApplicationWatcher(repository, iconStorage, OnApplicationChange));
        watchers.Add(new EAApplicationWatcher(repository, iconStorage, OnApplicationChange));
        watchers.Add(new ItchApplicationWatcher(repository, iconStorage, OnApplicationChange));
        watchers.Add(new GOGApplicationWatcher(repository, iconStorage, OnApplicationChange));
        watchers.Add(new UbisoftApplicationWatcher(repository, iconStorage, OnApplicationChange));
        watchers.Add(new BlizzardApplicationWatcher(repository, iconStorage, OnApplicationChange));

        // Starts all nine watchers: the two made in the constructor and the seven added above.
        watchers.ForEach(watcher => watcher.Watch());
    }

    /// <summary>
    /// The order matters: the icon cache is loaded first, the three collectors run in parallel into
    /// the new repository, then the two built-in entries are added, then launcher games, and the
    /// icon worker starts last.
    /// </summary>
    private static Repository CollectApplications(IconStorage iconStorage)
    {
        Repository newRepository = new();

        iconStorage.LoadCache();
        Parallel.ForEach(new List<IApplicationsCollector>
            {
                new ShortcutApplicationsCollector(newRepository, iconStorage),
                new MsixApplicationsCollector(newRepository, iconStorage),
                new MmcConsoleCollector(newRepository, iconStorage),
            },
            collector =>
            {
                collector.Collect();
            }
        );

        Parallel.ForEach(new[]
            {
                Win32ApplicationBuilder.FileExplorer,
                Win32ApplicationBuilder.ControlPanel
            },
            appFactory =>
            {
                // A factory can return null, in which case nothing is added; otherwise its tuple
                // is deconstructed into the app and its icon task.
                if (appFactory() is var (app, iconExtractionTask))
                {
                    newRepository.Add(app);
                    iconStorage.RegisterExtractionTask(app.Id.Guid, iconExtractionTask);
                }
            }
        );

        new LauncherApplicationsCollector(newRepository, iconStorage).Collect();

        // Started only after every extraction task from collection has been registered.
        iconStorage.StartBackgroundWorker();
        return newRepository;
    }

    void OnApplicationChange(IApplicationsWatcher.Event ev)
    {
        List<IPC.Client.Indexer.Entry> newEntries = [];
        // An entry is rebuilt only for install or update events whose id is still in the
        // repository; for uninstalls the list stays empty.
        if (ev is IApplicationsWatcher.InstalledOrUpdatedEvent addUpdateEvent && repository.TryGetById(addUpdateEvent.ApplicationId, out CollectedApplication? application))
            newEntries.Add(MakeEntry(application));

        // The event's index path is always sent for deletion, so an update deletes and re-adds the
        // same path; this call returns without waiting.
        Task.Run(async () => await UpdateIndex([.. newEntries], [ev.ApplicationId.IndexPath], PopulateIndexReason.Update));
    }

    /// <summary>
    /// Failures are logged here and never rethrown, so callers are not told when an update fails.
    /// </summary>
    static async Task UpdateIndex(IPC.Client.Indexer.Entry[] newEntries, string?[] deletionPaths, PopulateIndexReason reason)
    {
        try
        {
            Serilog.Log.Verbose("Updating index server with new entries: {Apps}", string.Join(" , ", newEntries.Select(entry => entry.name)));
            await IPC.Client.Indexer.UpdateOrPrepopulate(newEntries, deletionPaths);
        }
        catch (Exception e)
        {
            Serilog.Log.Error(e, "Failed to update index server with app entries with reason: {Reason}", reason);
        }
    }

    [CallOnDispose]
    void DisposeWatchers() => watchers.ForEach(watcher => watcher.Dispose());

    private static Brireno.IPC.Client.Indexer.Entry MakeEntry(CollectedApplication application)
    {
        // Usage fields always start at zero, and the index path serves as both id values of the
        // entry.
        long lastUsedAt = 0;
        long usageCount = 0;
        string indexId = application.Id.IndexPath;

        // GamingService decides whether the entry is indexed as a Game or an App.
        Brireno.IPC.Client.Indexer.Entry.ContentType contentType = HostAPI.Gaming.GamingService.IsGamingApplication(application)
            ? Brireno.IPC.Client.Indexer.Entry.ContentType.Game
            : Brireno.IPC.Client.Indexer.Entry.ContentType.App;

        Brireno.IPC.Client.Indexer.Entry entry = new(application.DisplayName, indexId, indexId, contentType, lastUsedAt, usageCount, true);

        return entry;
    }
}
