/*
 * Keeps the repository's launcher games in step with the registry by polling. The constructor
 * creates a timer only when the Installs key can be opened, and it creates that timer stopped.
 * Watch starts it, and each tick runs PollRegistry. PollRegistry compares a fresh read from
 * UbisoftRegistryReader against a repository snapshot filtered by publisher, adds and removes
 * entries to match, and raises an event for each change. DisposeTimer, called by the generated
 * dispose, ends the polling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Serilog;
using Microsoft.Win32;

namespace Brireno.HostAPI.AppDiscovery;

// Ubisoft Game Launcher stores installed games in registry under SOFTWARE\WOW6432Node\Ubisoft\Launcher\Installs

[IDisposableGenerator.GenerateDispose]
internal partial class UbisoftApplicationWatcher : IApplicationsWatcher
{
    private readonly Repository repository;
    private readonly IconStorage iconStorage;
    private readonly IApplicationsWatcher.ApplicationEvent onApplicationEvent;
    /// <summary>
    /// Stays null when the Installs key is missing or opening it throws; Watch and DisposeTimer
    /// then do nothing.
    /// </summary>
    private readonly Timer? pollingTimer;
    private bool isDisposed;

    internal UbisoftApplicationWatcher(Repository repository, IconStorage iconStorage, IApplicationsWatcher.ApplicationEvent onApplicationEvent)
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        this.onApplicationEvent = onApplicationEvent;

        // Only watch when the Ubisoft launcher registry key exists
        try
        {
            using var installedGamesKey = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\WOW6432Node\Ubisoft\Launcher\Installs");
            if (installedGamesKey == null)
            {
                // Without the key no timer is created, so this watcher never polls.
                return;
            }

            // Poll every 60 seconds for game installation/uninstallation changes
            pollingTimer = new Timer(PollRegistry, null, Timeout.Infinite, Timeout.Infinite);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error initializing Ubisoft watcher");
        }
    }

    public void Watch()
    {
        // The timer was created with infinite due time and period, so it does not fire before this
        // call; a due time of zero then makes the first poll run at once, and later polls follow
        // every 60 seconds.
        pollingTimer?.Change(TimeSpan.Zero, TimeSpan.FromSeconds(60));
    }

    private void PollRegistry(object? state)
    {
        try
        {
            var existingApps = repository.GetSnapshot(app => app.Publisher == "Ubisoft");
            var currentGames = UbisoftRegistryReader.ReadInstalledGames(repository);
            var currentPaths = new HashSet<string>(
                currentGames.Select(g => g.App.TargetPath),
                StringComparer.OrdinalIgnoreCase);
            var existingPaths = new HashSet<string>(
                existingApps.Select(g => g.AbsoluteExecutablePath).Where(path => path != null)!,
                StringComparer.OrdinalIgnoreCase);
            var existingNames = new HashSet<string>(
                existingApps.Select(g => g.DisplayName),
                StringComparer.OrdinalIgnoreCase);

            // Find new games (by AbsoluteExecutablePath or DisplayName)
            foreach (var gameWithIcons in currentGames)
            {
                var item = gameWithIcons.App;
                var pathExists = existingPaths.Contains(item.TargetPath);
                var nameExists = existingNames.Contains(item.DisplayName);

                // A game counts as new only when neither its target path nor its display name
                // matches an existing entry, both compared case-insensitively. If Add returns
                // null, nothing is registered or announced.
                if (!pathExists && !nameExists && repository.Add(item) != null)
                {
                    iconStorage.RegisterExtractionTask(item.Id.Guid,
                        () =>
                        {
                            var iconBytes = GameLauncherHelpers.ExtractIcon(gameWithIcons.IconPaths);
                            return iconBytes != null ? new IconStorage.Icon(iconBytes, null) : null;
                        });

                    Log.Information("Ubisoft game installed: {Name}", item.DisplayName);
                    onApplicationEvent(new IApplicationsWatcher.InstalledOrUpdatedEvent(
                        item.Id,
                        item.DisplayName));
                }
            }

            // Find removed games
            foreach (var existingGame in existingApps)
            {
                // Entries with a null path are never removed here, because the check below needs a
                // path to compare.
                var path = existingGame.AbsoluteExecutablePath;
                // If path is known and not in current paths, remove it
                if (path != null && !currentPaths.Contains(path))
                {
                    repository.RemoveById(existingGame.Id);
                    Log.Information("Ubisoft game uninstalled: {Name}", existingGame.DisplayName);
                    onApplicationEvent(new IApplicationsWatcher.UninstalledEvent(existingGame.Id));
                }
            }
        }
        catch (Exception ex)
        {
            // A failure ends only this poll; the timer keeps running, so the next tick retries
            // with fresh reads.
            Log.Debug(ex, "Error polling Ubisoft registry");
        }
    }

    [IDisposableGenerator.CallOnDispose]
    private void DisposeTimer()
    {
        pollingTimer?.Dispose();
    }
}
