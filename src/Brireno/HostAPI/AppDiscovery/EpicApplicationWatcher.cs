/*
 * Keeps the repository in step with Epic Games Store installs by watching the manifests directory
 * for .item files appearing or disappearing. A new manifest is parsed into a link, added to the
 * repository, given a deferred icon extraction task and reported through the callback. A deleted
 * manifest triggers a full rescan, and every Epic game in the repository that is no longer among
 * the deduplicated scan results is removed and reported. Watch must be called after construction
 * before any events arrive.
 */
using System.IO;
using IDisposableGenerator;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Monitors file system changes in the Epic Games Store manifests directory to detect game installations and removals.
/// </summary>
[GenerateDispose(false)]
internal partial class EpicApplicationWatcher : IApplicationsWatcher
{
    private readonly Repository repository;
    private readonly IconStorage iconStorage;
    private readonly IApplicationsWatcher.ApplicationEvent onApplicationEvent;
    /// <summary>
    /// Stays null when the manifests directory is missing at construction, which makes Watch and
    /// disposal no-ops; a directory created later is not picked up.
    /// </summary>
    private readonly FileSystemWatcher? watcher;
    private readonly string? launcherExecutablePath;

    /// <param name="repository">The repository to store discovered games in.</param>
    /// <param name="iconStorage">The storage for game icons.</param>
    /// <param name="onApplicationEvent">Callback invoked when games are installed or uninstalled.</param>
    internal EpicApplicationWatcher(
        Repository repository,
        IconStorage iconStorage,
        IApplicationsWatcher.ApplicationEvent onApplicationEvent
    )
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        this.onApplicationEvent = onApplicationEvent;

        var manifestsPath = EpicManifestReader.ManifestsDirectory;
        if (!Directory.Exists(manifestsPath))
            return;

        // Resolved once here and reused for every created manifest as a fallback icon source.
        launcherExecutablePath = GameLauncherHelpers.FindLauncherExecutable(repository, ["Epic Games Launcher"]);

        // Only name changes are observed, and only Created and Deleted are handled, so edits or
        // renames of a manifest raise nothing here.
        watcher = new FileSystemWatcher
        {
            Path = manifestsPath,
            Filter = "*.item",
            NotifyFilter = NotifyFilters.FileName,
        };

        watcher.Created += OnManifestCreated;
        watcher.Deleted += OnManifestDeleted;
    }

    /// <inheritdoc/>
    public void Watch()
    {
        if (watcher != null)
            watcher.EnableRaisingEvents = true;
    }

    private void OnManifestCreated(object source, FileSystemEventArgs e)
    {
        GameLauncherHelpers.DelayedProcessManifest(
            e.FullPath,
            "installed",
            path => EpicManifestReader.ParseManifest(path, launcherExecutablePath),
            result =>
            {
                if (result == null)
                    return;

                // A null result from Add skips both icon registration and the install event.
                var added = repository.Add(result.App);
                if (added == null)
                    return;

                iconStorage.RegisterExtractionTask(result.App.Id.Guid, () =>
                {
                    var icon = GameLauncherHelpers.ExtractIcon(result.IconPaths);
                    return icon == null ? null : new IconStorage.Icon(icon);
                });

                Log.Information("Epic game installed: {Name}", result.App.DisplayName);
                onApplicationEvent(new IApplicationsWatcher.InstalledOrUpdatedEvent(result.App.Id, result.App.DisplayName));
            }
        );
    }

    private void OnManifestDeleted(object source, FileSystemEventArgs e)
    {
        // Runs on the thread pool with the task discarded, so any failure reaches only the Debug
        // log in the catch below.
        _ = Task.Run(() =>
        {
            try
            {
                // Epic games currently known to the repository
                var snapshot = repository.GetSnapshot(app => app.Kind == ApplicationKind.Game && app.Publisher == "Epic");

                // Get all currently installed games from the manifests directory
                var currentGames = EpicManifestReader.ReadInstalledGames(repository);
                // The deleted file's name is not used; the whole directory is rescanned and
                // deduplicated as in EpicLauncherBuilder.Collect, and only the surviving games'
                // ids count as installed.
                var (validGames, _) = GameLauncherHelpers.DeduplicateCollected(
                    [.. currentGames.Select(g => g.App)],
                    repository,
                    "Epic"
                );
                var validIds = new HashSet<ApplicationId>(validGames.Select(g => g.Id));

                // Remove games that are no longer in the manifests directory
                foreach (var repoGame in snapshot)
                {
                    // Any repository game with Kind Game and Publisher Epic is removed if no
                    // current manifest yields its id.
                    if (!validIds.Contains(repoGame.Id))
                    {
                        repository.RemoveById(repoGame.Id);
                        Log.Information("Epic game uninstalled: {Name}", repoGame.DisplayName);
                        onApplicationEvent(new IApplicationsWatcher.UninstalledEvent(repoGame.Id));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error handling Epic game deletion");
            }
        });
    }

    [CallOnDispose]
    private void UnsubscribeFromEvents()
    {
        if (watcher != null)
        {
            watcher.Created -= OnManifestCreated;
            watcher.Deleted -= OnManifestDeleted;
            watcher.Dispose();
        }
    }
}
