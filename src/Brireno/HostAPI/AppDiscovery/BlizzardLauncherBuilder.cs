/*
 * Reads Blizzard games from the registry and splits them into entries already in the repository
 * and new ones. Existing entries are replaced with kind Game and the Blizzard publisher. New
 * entries are added to the repository, get a lazy icon-extraction task and are yielded. The method
 * is an iterator, so the registry read and all repository changes happen only as the caller
 * enumerates it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Brireno.HostAPI.AppDiscovery;

#nullable enable

internal static class BlizzardLauncherBuilder
{
    internal static IEnumerable<CollectedApplication> Collect(Repository repository, IconStorage iconStorage)
    {
        var collected = BlizzardRegistryReader.ReadInstalledGames(repository);
        var (existingItems, newItems) = GameLauncherHelpers.DeduplicateCollected(
            collected.Select(g => g.App).ToList(), repository, "Blizzard Entertainment");

        foreach (var app in existingItems)
        {
            var updatedApp = app with
            {
                Kind = ApplicationKind.Game,
                Publisher = "Blizzard Entertainment"
            };
            repository.Replace(updatedApp);
        }

        // Filters the original wrappers rather than newItems, so each new app keeps the icon
        // candidate paths collected with it.
        foreach (var item in collected.Where(g => newItems.Contains(g.App)))
        {
            repository.Add(item.App);
            iconStorage.RegisterExtractionTask(item.App.Id.Guid, () =>
            {
                var iconBytes = GameLauncherHelpers.ExtractIcon(item.IconPaths);
                return iconBytes == null ? null : new IconStorage.Icon(iconBytes);
            });
            yield return item.App;
        }
    }
}
