/*
 * Polls the GOG games registry key, and on each poll compares the installed games it finds with
 * the repository's cached GOG game entries. New games are added to the repository with a deferred
 * icon extraction task and an installed event. Cached entries that no longer match an installed
 * game are removed with an uninstalled event. The timer exists only if the registry key could be
 * opened at construction, so when the key is absent Watch and disposal do nothing. Polling starts
 * only when Watch is called and repeats every 60 seconds until the generated Dispose stops the
 * timer.
 */
using Microsoft.Win32;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using IDisposableGenerator;

namespace Brireno.HostAPI.AppDiscovery;

[GenerateDispose(false)]
internal partial class GOGApplicationWatcher : IApplicationsWatcher
{
    private readonly Repository repository;
    private readonly IconStorage iconStorage;
    private readonly IApplicationsWatcher.ApplicationEvent onApplicationEvent;
    /// <summary>
    /// Stays null when the GOG key is missing or opening it throws, which is why every use goes
    /// through the null-conditional operator.
    /// </summary>
    private readonly System.Threading.Timer? pollingTimer;
    private bool isDisposed;

    internal GOGApplicationWatcher(
        Repository repository,
        IconStorage iconStorage,
        IApplicationsWatcher.ApplicationEvent onApplicationEvent)
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        this.onApplicationEvent = onApplicationEvent;

        try
        {
            using var key = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\WOW6432Node\GOG.com\Games");

            if (key is null)
            {
                return;
            }

            // Due time and period are both Infinite, so the timer stays idle until Watch gives it
            // a schedule and no poll can run during construction.
            pollingTimer = new System.Threading.Timer(
                PollRegistry,
                null,
                System.Threading.Timeout.Infinite,
                System.Threading.Timeout.Infinite);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error initializing GOG watcher");
        }
    }

    public void Watch()
    {
        // The first poll fires at once and then every 60 seconds; calling Watch again restarts
        // that schedule.
        pollingTimer?.Change(TimeSpan.Zero, TimeSpan.FromSeconds(60));
    }

    private void PollRegistry(object? state)
    {
        try
        {
            // This snapshot is taken before any adds, so games added later in this pass are never
            // candidates for the removal loop below.
            var cachedGameApps = repository.GetSnapshot(app =>
                app.Kind == ApplicationKind.Game && app.Publisher == "GOG");

            var currentGames = GOGRegistryReader.ReadInstalledGames(repository);

            // Items are matched against the repository by Id first, then by case-insensitive
            // display name; only alreadyCollected is used, to decide which cached entries still
            // exist.
            var (alreadyCollected, newItems) =
                GameLauncherHelpers.DeduplicateCollected(
                    [.. currentGames.Select(g => g.App)],
                    repository,
                    "GOG");

            // Cached games are recognised by executable path or by display name, both
            // case-insensitive, so "C:\Games\X\x.exe" and "c:\games\x\X.EXE" count as the same
            // game.
            var cachedPaths = new HashSet<string>(
                cachedGameApps.Select(g => g.AbsoluteExecutablePath)
                    .OfType<string>(),
                StringComparer.OrdinalIgnoreCase);

            var cachedNames = new HashSet<string>(
                cachedGameApps.Select(g => g.DisplayName!),
                StringComparer.OrdinalIgnoreCase);

            foreach (var gameWithIcons in currentGames)
            {
                var item = gameWithIcons.App;
                var alreadyCached =
                    cachedPaths.Contains(item.ExecutablePath) ||
                    cachedNames.Contains(item.DisplayName);

                // A null result from Add means the repository did not store the item, so no icon
                // task is registered and no event is raised for it.
                if (!alreadyCached && repository.Add(item) is { })
                {
                    // The icon is produced later by the storage; the lambda tries the game
                    // executable first and then the GOG Galaxy executable, and returns null if
                    // neither yields an icon.
                    iconStorage.RegisterExtractionTask(
                        item.Id.Guid,
                        () =>
                        {
                            if (GameLauncherHelpers.ExtractIcon(gameWithIcons.IconPaths) is { } icon)
                            {
                                return new IconStorage.Icon(icon);
                            }
                            return null;
                        });

                    Log.Information("GOG game installed: {Name}", item.DisplayName);
                    onApplicationEvent(
                        new IApplicationsWatcher.InstalledOrUpdatedEvent(
                            item.Id, item.DisplayName));
                }
            }

            // Only cached entries matched by a currently installed game keep their Id in this set;
            // any other cached GOG game is treated as uninstalled.
            var currentIds = new HashSet<ApplicationId>(
                alreadyCollected.Select(g => g.Id));

            foreach (var removedGame in cachedGameApps)
            {
                if (!currentIds.Contains(removedGame.Id))
                {
                    repository.RemoveById(removedGame.Id);
                    Log.Information("GOG game uninstalled: {Name}",
                                    removedGame.DisplayName);
                    onApplicationEvent(
                        new IApplicationsWatcher.UninstalledEvent(removedGame.Id));
                }
            }
        }
        catch (Exception ex)
        {
            // Failures are logged only at Debug level, and the next timer tick polls again from
            // scratch.
            Log.Debug(ex, "Error polling GOG registry");
        }
    }

    /// <summary>
    /// Stops further polls; it is a no-op when the timer was never created.
    /// </summary>
    [CallOnDispose]
    private void DisposeTimer()
    {
        pollingTimer?.Dispose();
    }
}
