/*
 * Registers the launcher's installed games lazily. When enumerated, it reads them from the
 * registry and lets GameLauncherHelpers.DeduplicateCollected split them into existing and new. It
 * rewrites existing entries with game kind and publisher, then adds each new one, registers its
 * icon extraction and yields it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

internal static class UbisoftLauncherBuilder
{
    internal static IEnumerable<CollectedApplication> Collect(Repository repository, IconStorage iconStorage)
    {
        var items = UbisoftRegistryReader.ReadInstalledGames(repository);
        var (existingItems, newItems) = GameLauncherHelpers.DeduplicateCollected(items.Select(g => g.App).ToList(), repository, "Ubisoft");

        // Update existing Ubisoft games with new deduplication logic
        foreach (var existingItem in existingItems)
        {
            var updatedItem = existingItem with { Kind = ApplicationKind.Game, Publisher = "Ubisoft" };
            repository.Replace(updatedItem);
        }

        // Because this is an iterator, games are added only as the caller enumerates; stopping
        // early leaves later new games unadded.
        foreach (var item in items.Where(g => newItems.Contains(g.App)))
        {
            repository.Add(item.App);
            iconStorage.RegisterExtractionTask(item.App.Id.Guid,
                () =>
                {
                    var iconBytes = GameLauncherHelpers.ExtractIcon(item.IconPaths);
                    return iconBytes != null ? new IconStorage.Icon(iconBytes, null) : null;
                });

            yield return item.App;
        }
    }
}
