using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Collects installed itch.io games from the itch.io app's database and adds them to the repository.
/// </summary>
internal static class ItchLauncherBuilder
{
    /// <summary>
    /// Collects the itch.io games and adds them to repository.
    /// </summary>
    /// <param name="repository">The target repository.</param>
    /// <param name="iconStorage">The icon storage.</param>
    /// <returns>The collected application data.</returns>
    internal static IEnumerable<CollectedApplication> Collect(Repository repository, IconStorage iconStorage)
    {
        // Get the games from itch.io's database
        var gamesWithIcons = ItchDatabaseReader.ReadInstalledGames(repository);

        // Deduplicate against existing apps
        var (collected, newItems) = GameLauncherHelpers.DeduplicateCollected(
            gamesWithIcons.Select(g => g.App).ToList(), repository, "itch");

        // Add all dedup'd games to repository, set Kind = Game and Publisher = itch
        foreach (var item in collected)
        {
            // Games that were matched to an existing entry are rewritten too, so they are marked
            // as itch games and the poll watcher, which filters on Publisher, can track them.
            var updated = item with { Kind = ApplicationKind.Game, Publisher = "itch" };
            repository.Replace(updated);
        }

        // Return only new apps (not deduped duplicates) with icon extraction
        foreach (var item in gamesWithIcons.Where(g => newItems.Contains(g.App)))
        {
            // Only games new to the repository are added here; the replacements above covered the
            // matched ones.
            repository.Add(item.App);

            // The lambda captures this item, so each extraction task reads its own icon paths.
            iconStorage.RegisterExtractionTask(item.App.Id.Guid, () =>
            {
                var iconBytes = GameLauncherHelpers.ExtractIcon(item.IconPaths);
                if (iconBytes is null)
                {
                    // No icon is registered as null rather than as an empty icon.
                    return null;
                }
                return new IconStorage.Icon(iconBytes, null);
            });

            // This is an iterator, so none of these steps run until the caller enumerates the
            // result.
            yield return item.App;
        }
    }
}
