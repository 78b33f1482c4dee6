/*
 * Collects EA games from the registry and the EA Games folder, then marks every deduplicated
 * result as an EA game in the repository. It adds to the repository and returns the games that
 * deduplication reports as new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;
using System.Runtime.InteropServices;

namespace Brireno.HostAPI.AppDiscovery;

internal static class EALauncherBuilder
{
    /// <summary>
    /// An iterator: no reading or repository change happens until the result is enumerated. Each
    /// new game is added just before it is yielded, so a caller that stops early leaves later new
    /// games unadded.
    /// </summary>
    internal static IEnumerable<CollectedApplication> Collect(Repository repository, IconStorage iconStorage)
    {
        var fromRegistry = EARegistryReader.ReadInstalledGames(repository);
        var fromDirectory = EADirectoryReader.ReadInstalledGames(repository);

        // Registry entries come first, then folder entries, copied into a list sized to hold both.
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

        var (deduplicated, newItems) = GameLauncherHelpers.DeduplicateCollected(combinedGames.Select(g => g.App).ToList(), repository, "EA");
        foreach (var app in deduplicated)
        {
            // Forcing Kind to Game and Publisher to EA lets the EA watcher's snapshot filter
            // select these entries.
            var updated = app with
            {
                Kind = ApplicationKind.Game,
                Publisher = "EA"
            };
            repository.Replace(updated);
        }

        foreach (var item in combinedGames.Where(g => newItems.Contains(g.App)))
        {
            repository.Add(item.App);
            // Icon extraction is queued, not run here.
            iconStorage.RegisterExtractionTask(item.App.Id.Guid, () =>
            {
                var bytes = GameLauncherHelpers.ExtractIcon(item.IconPaths);
                return bytes == null ? null : new IconStorage.Icon(bytes, null);
            });

            yield return item.App;
        }
    }
}
