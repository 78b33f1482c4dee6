/*
 * Collects installed Epic games lazily, so nothing is read or written until the result is
 * enumerated. Games already known are rewritten as Epic games, while only new ones are added, get
 * a deferred icon task and are yielded.
 */
namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Discovers and collects Epic Games Store games.
/// </summary>
internal static class EpicLauncherBuilder
{
    internal static IEnumerable<CollectedApplication> Collect(Repository repository, IconStorage iconStorage)
    {
        var games = EpicManifestReader.ReadInstalledGames(repository);

        var (existingItems, newItems) = GameLauncherHelpers.DeduplicateCollected(
            games.Select(g => g.App).ToList(),
            repository,
            "Epic"
        );

        foreach (var item in existingItems)
        {
            // Forcing Kind and Publisher lets the watcher's Epic snapshot find these entries on
            // later deletions.
            var updated = item with { Kind = ApplicationKind.Game, Publisher = "Epic" };
            repository.Replace(updated);
        }

        var newGames = games.Where(g => newItems.Contains(g.App));

        foreach (var item in newGames)
        {
            repository.Add(item.App);

            iconStorage.RegisterExtractionTask(item.App.Id.Guid, () =>
            {
                var icon = GameLauncherHelpers.ExtractIcon(item.IconPaths);
                return icon == null ? null : new IconStorage.Icon(icon);
            });

            yield return item.App;
        }
    }
}
