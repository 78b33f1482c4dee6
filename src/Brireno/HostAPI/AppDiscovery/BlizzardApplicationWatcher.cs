/*
 * Keeps the repository's Blizzard Entertainment games in step with the machine by polling on a
 * timer thread once Watch has started it. Each poll reads the installed games and adds any whose
 * executable path and display name are both new. For each game added it queues icon extraction and
 * raises an installed event. It then removes stored Blizzard games that are missing from the
 * deduplicated read and raises an uninstalled event for each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IDisposableGenerator;
using Microsoft.Win32;
using Serilog;
using Brireno.Utils;

namespace Brireno.HostAPI.AppDiscovery;

[GenerateDispose(false)]
internal partial class BlizzardApplicationWatcher : IApplicationsWatcher
{
    private readonly Repository repository;
    private readonly IconStorage iconStorage;
    private readonly IApplicationsWatcher.ApplicationEvent onApplicationEvent;
    /// <summary>
    /// Created paused, and left null when the uninstall key is missing or opening it throws; every
    /// use goes through ?., so Watch and disposal then do nothing.
    /// </summary>
    private readonly System.Threading.Timer pollingTimer;

    internal BlizzardApplicationWatcher(
        Repository repository,
        IconStorage iconStorage,
        IApplicationsWatcher.ApplicationEvent onApplicationEvent)
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        this.onApplicationEvent = onApplicationEvent;

        try
        {
            // The key is only checked for existence here and is disposed at the end of the block.
            using var uninstallKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall");
            if (uninstallKey == null)
            {
                return;
            }
            this.pollingTimer = new System.Threading.Timer(PollRegistry, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error initializing Blizzard watcher");
        }
    }

    public void Watch()
    {
        // The first poll runs at once, then every 60 seconds.
        this.pollingTimer?.Change(TimeSpan.Zero, TimeSpan.FromSeconds(60));
    }

    private void PollRegistry(object? state)
    {
        try
        {
            // Taken before reading, so both the add pass and the remove pass compare against the
            // repository as it stood at the start of this poll.
            var snapshot = this.repository.GetSnapshot(g => g.Kind == ApplicationKind.Game && g.Publisher == "Blizzard Entertainment");

            var installedGames = BlizzardRegistryReader.ReadInstalledGames(this.repository);
            // Only the deduplicated list is kept, and it is used only by the removal pass below.
            var (deduplicated, _) = GameLauncherHelpers.DeduplicateCollected(installedGames.Select(g => g.App).ToList(), this.repository, "Blizzard Entertainment");

            var snapshotPaths = new HashSet<string>(snapshot.Select(g => g.AbsoluteExecutablePath).Where(path => path != null), StringComparer.OrdinalIgnoreCase);
            var snapshotNames = new HashSet<string>(snapshot.Select(g => g.DisplayName), StringComparer.OrdinalIgnoreCase);

            foreach (var gameWithIcons in installedGames)
            {
                var game = gameWithIcons.App;
                // A game counts as known if either its executable path or its display name matches
                // a stored one, case-insensitively; both must be new for it to be added.
                var alreadyExists = snapshotPaths.Contains(game.ExecutablePath);
                var alreadyRegistered = snapshotNames.Contains(game.DisplayName);

                if (!alreadyExists && !alreadyRegistered)
                {
                    var added = this.repository.Add(game);
                    // The icon task and the event follow only when Add returns a non-default
                    // result.
                    if (added != default)
                    {
                        // The lambda captures this game's icon paths; extraction runs when the
                        // icon storage invokes the task, not here, and a null byte result gives no
                        // icon.
                        this.iconStorage.RegisterExtractionTask(game.Id.Guid, () =>
                        {
                            var bytes = GameLauncherHelpers.ExtractIcon(gameWithIcons.IconPaths);
                            return bytes == null ? null : new IconStorage.Icon(bytes, null);
                        });

                        Log.Information("Blizzard game installed: {Name}", game.DisplayName);
                        this.onApplicationEvent(new IApplicationsWatcher.InstalledOrUpdatedEvent(game.Id, game.DisplayName));
                    }
                }
            }

            // Example: the snapshot holds A and B and the read now yields only A, so B is removed
            // and reported uninstalled.
            var newHashes = new HashSet<ApplicationId>(deduplicated.Select(g => g.Id));
            foreach (var app in snapshot)
            {
                if (!newHashes.Contains(app.Id))
                {
                    this.repository.RemoveById(app.Id);
                    Log.Information("Blizzard game uninstalled: {Name}", app.DisplayName);
                    this.onApplicationEvent(new IApplicationsWatcher.UninstalledEvent(app.Id));
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure ends this poll where it happened; the next timer tick starts over.
            Log.Debug(ex, "Error polling Blizzard registry");
        }
    }

    /// <summary>
    /// Runs from the generated Dispose; the null check covers a timer that was never created.
    /// </summary>
    [CallOnDispose]
    private void DisposeTimer() => this.pollingTimer?.Dispose();
}
