/*
 * Performs a one-time collection of installed GOG games. Entries already in the repository are
 * replaced with Kind set to Game and Publisher set to GOG. New games are added, given an icon
 * extraction task and yielded. Because Collect is an iterator, none of this work happens until the
 * caller enumerates the result.
 */
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brireno.HostAPI.AppDiscovery;

internal static class GOGLauncherBuilder
{
    internal static IEnumerable<CollectedApplication> Collect(Repository repository,
                                                              IconStorage iconStorage)
    {
        var installedGames = GOGRegistryReader.ReadInstalledGames(repository);

        var (alreadyCollected, newItems) = GameLauncherHelpers.DeduplicateCollected(
            items: [.. installedGames.Select(g => g.App)],
            repository: repository,
            publisher: "GOG");

        foreach (var alreadyCollectedApp in alreadyCollected)
        {
            repository.Replace(alreadyCollectedApp with { Kind = ApplicationKind.Game, Publisher = "GOG" });
        }

        // Walks installedGames rather than newItems so that each new app keeps its IconPaths for
        // the extraction task.
        foreach (var item in installedGames.Where(g => newItems.Contains(g.App)))
        {
            // Games the repository refuses to add are neither given an icon task nor yielded.
            if (repository.Add(item.App) is not { } collected)
            {
                continue;
            }

            // The task is keyed by the Id of the entry the repository returned, not by the Id of
            // the input item.
            iconStorage.RegisterExtractionTask(
                collected.Id.Guid,
                () =>
                {
                    if (GameLauncherHelpers.ExtractIcon(item.IconPaths) is { } icon)
                    {
                        return new IconStorage.Icon(icon);
                    }
                    return null;
                });

            yield return collected;
        }
    }
}
