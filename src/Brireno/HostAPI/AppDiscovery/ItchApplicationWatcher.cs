/*
 * Keeps the repository in step with the itch.io app's database on a 60-second timer. The
 * constructor creates the timer stopped, and only when a database path is found, and Watch starts
 * it. Each tick compares the repository's itch-published apps with the games read from the
 * database. It adds unseen games with a deferred icon extraction and raises an installed event,
 * then removes tracked games whose executable file is gone and raises an uninstalled event. Any
 * exception inside a tick is logged at debug level, and the next tick runs as usual.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using IDisposableGenerator;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Periodically polls the itch.io app's database to detect installed and uninstalled games.
/// </summary>
[GenerateDispose(false)]
internal partial class ItchApplicationWatcher : IApplicationsWatcher
{
    private readonly Repository repository;
    private readonly IconStorage iconStorage;
    private readonly IApplicationsWatcher.ApplicationEvent onApplicationEvent;
    /// <summary>
    /// Stays null when no database path was found or setup threw; every use goes through ?. so the
    /// watcher then does nothing.
    /// </summary>
    private readonly Timer? pollingTimer;

    internal ItchApplicationWatcher(
        Repository repository,
        IconStorage iconStorage,
        IApplicationsWatcher.ApplicationEvent onApplicationEvent)
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        this.onApplicationEvent = onApplicationEvent;

        try
        {
            if (ItchDatabaseReader.FindDatabasePath() is null)
            {
                return;
            }

            // Infinite due time and period create the timer without starting it, so no poll runs
            // before Watch is called.
            pollingTimer = new Timer(PollDatabase, null, Timeout.Infinite, Timeout.Infinite);
        }
        catch (Exception e)
        {
            Log.Debug(e, "Error initializing itch watcher");
        }
    }

    /// <summary>
    /// Starts polling for changes.
    /// </summary>
    public void Watch()
    {
        // Zero due time runs the first poll at once on a pool thread, then every 60 seconds after.
        pollingTimer?.Change(TimeSpan.Zero, TimeSpan.FromSeconds(60));
    }

    /// <summary>
    /// Polls the itch.io database for changes.
    /// </summary>
    private void PollDatabase(object? state)
    {
        try
        {
            // Get current itch games from repository
            var repoItchGames = repository.GetSnapshot(app => app.Publisher == "itch");

            // Get current itch games from itch.io database
            var dbGames = ItchDatabaseReader.ReadInstalledGames(repository);

            // Paths are compared case-insensitively and apps without a path are left out, so such
            // apps can only match by display name below.
            var repoPaths = new HashSet<string>(
                repoItchGames
                    .Select(g => g.AbsoluteExecutablePath)
                    .Where(path => path is not null)
                    .Cast<string>(),
                StringComparer.OrdinalIgnoreCase);

            var repoNames = new HashSet<string>(
                repoItchGames
                    .Select(g => g.DisplayName),
                StringComparer.OrdinalIgnoreCase);

            foreach (var gameWithIcons in dbGames)
            {
                var game = gameWithIcons.App;
                bool alreadyExists = repoPaths.Contains(game.ExecutablePath);

                // Safety: skip names already tracked
                bool alreadyTrackedByAnyLauncher = repoNames.Contains(game.DisplayName);

                // A database game is added only when neither its executable path nor its display
                // name is among the itch apps in the snapshot; a game whose path differs but whose
                // name matches is skipped.
                if (!alreadyExists && !alreadyTrackedByAnyLauncher)
                {
                    var added = repository.Add(game);
                    // A null result means the repository did not add the game, so no icon task or
                    // event follows.
                    if (added is not null)
                    {
                        // Extraction is deferred to the icon storage under the app's Guid; the
                        // closure keeps this database entry's icon paths.
                        iconStorage.RegisterExtractionTask(game.Id.Guid, () =>
                        {
                            var iconBytes = GameLauncherHelpers.ExtractIcon(gameWithIcons.IconPaths);
                            if (iconBytes is null)
                            {
                                return null;
                            }
                            return new IconStorage.Icon(iconBytes, null);
                        });
                        Log.Information("itch game installed: {Name}", game.DisplayName);
                        onApplicationEvent(new IApplicationsWatcher.InstalledOrUpdatedEvent(game.Id, game.DisplayName));
                    }
                }
            }

            // Check for uninstalled
            foreach (var repoGame in repoItchGames)
            {
                var executablePath = repoGame.AbsoluteExecutablePath;
                // Checks the snapshot taken before the adds, so games added in this tick wait for
                // the next one; apps with no path are never removed here.
                if (executablePath is not null && !File.Exists(executablePath))
                {
                    repository.RemoveById(repoGame.Id);
                    Log.Information("itch game uninstalled: {Name}", repoGame.DisplayName);
                    onApplicationEvent(new IApplicationsWatcher.UninstalledEvent(repoGame.Id));
                }
            }
        }
        catch (Exception e)
        {
            Log.Debug(e, "Error polling itch database");
        }
    }

    /// <summary>
    /// Disposing the timer stops further polls; with a null timer nothing happens.
    /// </summary>
    [CallOnDispose]
    private void DisposeTimer() => pollingTimer?.Dispose();
}
