/*
 * Polls once a minute for EA games found in the uninstall registry and under the EA Games install
 * folder, and keeps the repository's EA game entries in step with them. Each poll merges the two
 * reads and adds games whose executable path and display name are both unseen. For each game added
 * it queues icon extraction and raises an installed event. It then removes stored EA games that
 * are absent from the deduplicated merge. The timer is created paused, and Watch starts it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IDisposableGenerator;
using Serilog;
using Brireno.Utils;
using System.Runtime.InteropServices;

namespace Brireno.HostAPI.AppDiscovery;

[GenerateDispose(false)]
internal partial class EAApplicationWatcher : IApplicationsWatcher
{
    private readonly Repository repository;
    private readonly IconStorage iconStorage;
    private readonly IApplicationsWatcher.ApplicationEvent onApplicationEvent;
    private readonly System.Threading.Timer pollingTimer;

    internal EAApplicationWatcher(
        Repository repository,
        IconStorage iconStorage,
        IApplicationsWatcher.ApplicationEvent onApplicationEvent)
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        this.onApplicationEvent = onApplicationEvent;
        // Due time and period are both infinite, so nothing runs until Watch.
        this.pollingTimer = new System.Threading.Timer(PollForChanges, null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
    }

    public void Watch()
    {
        // The first poll runs at once, then every 60 seconds.
        this.pollingTimer?.Change(TimeSpan.Zero, TimeSpan.FromSeconds(60));
    }

    private void PollForChanges(object? state)
    {
        try
        {
            // The snapshot is fixed at the start, so both passes compare against the repository as
            // it was before this poll.
            var snapshot = this.repository.GetSnapshot(app => app.Kind == ApplicationKind.Game && app.Publisher == "EA");

            var fromRegistry = EARegistryReader.ReadInstalledGames(this.repository);
            var fromDirectory = EADirectoryReader.ReadInstalledGames(this.repository);

            // Merges the two lists with registry entries first. Example: 3 from the registry and 2
            // from the folder give a count of 5, with registry items at 0 to 2 and folder items at
            // 3 and 4. SetCount sizes the list so its backing span can be written directly.
            var combinedGames = new List<CollectedGameWithIconPaths<CollectedWin32>>(fromRegistry.Count + fromDirectory.Count);
            CollectionsMarshal.SetCount(combinedGames, fromRegistry.Count + fromDirectory.Count);
            var dest = CollectionsMarshal.AsSpan(combinedGames);

            var pos = 0;

            var src = CollectionsMarshal.AsSpan(fromRegistry);
            src.CopyTo(dest.Slice(pos, src.Length));
            pos += src.Length;

            src = CollectionsMarshal.AsSpan(fromDirectory);
            src.CopyTo(dest.Slice(pos, src.Length));
            pos += src.Length;

            // The same game can come from both sources; the deduplicated result is used only by
            // the removal pass.
            var (deduplicated, newItems) = GameLauncherHelpers.DeduplicateCollected(combinedGames.Select(g => g.App).ToList(), this.repository, "EA");

            var snapshotPaths = new HashSet<string>(snapshot.Select(g => g.AbsoluteExecutablePath).Where(path => path != null), StringComparer.OrdinalIgnoreCase);
            var snapshotNames = new HashSet<string>(snapshot.Select(g => g.DisplayName), StringComparer.OrdinalIgnoreCase);

            foreach (var gameWithIcons in combinedGames)
            {
                var game = gameWithIcons.App;
                var alreadyExists = snapshotPaths.Contains(game.ExecutablePath);
                var alreadyRegistered = snapshotNames.Contains(game.DisplayName);

                // Both the path and the name must be unseen, compared case-insensitively.
                if (!alreadyExists && !alreadyRegistered)
                {
                    var added = this.repository.Add(game);
                    // Recording the path and name right away stops a second copy of the same game
                    // later in the merged list, such as its folder entry after its registry entry,
                    // from being added in this same poll.
                    snapshotPaths.Add(game.ExecutablePath);
                    snapshotNames.Add(game.DisplayName);
                    if (added != default)
                    {
                        // Extraction is deferred to the icon storage; the captured icon paths are
                        // the game's executable and the EA launcher.
                        this.iconStorage.RegisterExtractionTask(game.Id.Guid, () =>
                        {
                            var bytes = GameLauncherHelpers.ExtractIcon(gameWithIcons.IconPaths);
                            return bytes == null ? null : new IconStorage.Icon(bytes, null);
                        });

                        Log.Information("EA game installed: {Name}", game.DisplayName);
                        this.onApplicationEvent(new IApplicationsWatcher.InstalledOrUpdatedEvent(game.Id, game.DisplayName));
                    }
                }
            }

            // Stored EA games whose id no longer appears in the deduplicated merge are removed and
            // reported uninstalled.
            var newHashes = new HashSet<ApplicationId>(deduplicated.Select(g => g.Id));
            foreach (var app in snapshot)
            {
                if (!newHashes.Contains(app.Id))
                {
                    this.repository.RemoveById(app.Id);
                    Log.Information("EA game uninstalled: {Name}", app.DisplayName);
                    this.onApplicationEvent(new IApplicationsWatcher.UninstalledEvent(app.Id));
                }
            }
        }
        catch (Exception ex)
        {
            // A failure stops this poll; the next tick retries from scratch.
            Log.Debug(ex, "Error polling EA games");
        }
    }

    /// <summary>
    /// Runs from the generated Dispose.
    /// </summary>
    [CallOnDispose]
    private void DisposeTimer() => this.pollingTimer?.Dispose();
}
