/*
 * Runs seven launcher scans concurrently against one shared repository and icon storage. It then
 * logs a per-launcher count and a total of the games found, with the elapsed time. Each scan calls
 * its builder's Collect, enumerates the result with Count() and stores the number under a fixed
 * launcher key in a concurrent dictionary. Each scan catches and logs its own exceptions, so one
 * failing launcher does not stop the others. A failed scan leaves its key unset, or at the value
 * from an earlier call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Collects games from game launchers (Epic, EA, itch, Steam, GOG, Ubisoft, Blizzard) and adds them to repository.
/// </summary>
internal class LauncherApplicationsCollector : IApplicationsCollector
{
    private Repository _repository;
    private IconStorage _iconStorage;
    /// <summary>
    /// Keys are the launcher names read back by the summary log; entries are never cleared, so they
    /// persist between Collect calls.
    /// </summary>
    private readonly ConcurrentDictionary<string, int> _counts;

    /// <summary>
    /// Initializes a new instance of the <see cref="LauncherApplicationsCollector" /> class.
    /// </summary>
    /// <param name="repository">The repository to use.</param>
    /// <param name="iconStorage">The icon storage to use.</param>
    public LauncherApplicationsCollector(Repository repository, IconStorage iconStorage)
    {
        _repository = repository;
        _iconStorage = iconStorage;
        _counts = new ConcurrentDictionary<string, int>();
    }

    /// <summary>
    /// Collects games and adds them to repository.
    /// </summary>
    public void Collect()
    {
        try
        {
            // Timing covers the whole parallel run, since Parallel.Invoke returns only after all
            // seven actions finish.
            var stopwatch = Stopwatch.StartNew();

            // Collect from all launchers in parallel for better performance
            Parallel.Invoke(
                CollectEpicGames,
                CollectEAGames,
                CollectItchGames,
                CollectSteamGames,
                CollectGOGGames,
                CollectUbisoftGames,
                CollectBlizzardGames
            );

            // Keys missing because a scan failed on its first run read as zero through
            // GetValueOrDefault.
            var total = _counts.Values.Sum();
            Log.Information("[app-discovery] Found {Total} games: Epic={Epic}, Steam={Steam}, GOG={GOG}, EA={EA}, Ubisoft={Ubisoft}, Blizzard={Blizzard}, itch={Itch} in {ElapsedMs}ms",
                total,
                _counts.GetValueOrDefault("Epic"),
                _counts.GetValueOrDefault("Steam"),
                _counts.GetValueOrDefault("GOG"),
                _counts.GetValueOrDefault("EA"),
                _counts.GetValueOrDefault("Ubisoft"),
                _counts.GetValueOrDefault("Blizzard"),
                _counts.GetValueOrDefault("itch"),
                stopwatch.ElapsedMilliseconds);
        }
        catch (Exception e)
        {
            Log.Error(e, "Error collecting games");
        }
    }

    private void CollectEpicGames()
    {
        try
        {
            var collected = EpicLauncherBuilder.Collect(_repository, _iconStorage);
            // Count() both enumerates the builder's result and gives the stored number; if the
            // result is a lazy sequence, its work happens here.
            _counts["Epic"] = collected.Count();
        }
        catch (Exception e)
        {
            // Logged and swallowed so Parallel.Invoke never sees the exception; the Epic key keeps
            // whatever it held before.
            Log.Error(e, "Error collecting Epic Games");
        }
    }

    private void CollectEAGames()
    {
        try
        {
            var collected = EALauncherBuilder.Collect(_repository, _iconStorage);
            _counts["EA"] = collected.Count();
        }
        catch (Exception e)
        {
            Log.Error(e, "Error collecting EA Games");
        }
    }

    private void CollectItchGames()
    {
        try
        {
            var collected = ItchLauncherBuilder.Collect(_repository, _iconStorage);
            // ItchLauncherBuilder.Collect is an iterator, so nothing is read, replaced or added
            // until Count() enumerates it; the count covers only newly added games, not
            // deduplicated ones.
            _counts["itch"] = collected.Count();
        }
        catch (Exception e)
        {
            Log.Error(e, "Error collecting itch games");
        }
    }

    private void CollectSteamGames()
    {
        try
        {
            var collected = SteamLauncherBuilder.Collect(_repository, _iconStorage);
            // Concurrent writes from the parallel scans are safe for the dictionary because each
            // scan uses its own key.
            _counts["Steam"] = collected.Count();
        }
        catch (Exception e)
        {
            Log.Error(e, "Error collecting Steam games");
        }
    }

    private void CollectGOGGames()
    {
        try
        {
            var collected = GOGLauncherBuilder.Collect(_repository, _iconStorage);
            _counts["GOG"] = collected.Count();
        }
        catch (Exception e)
        {
            Log.Error(e, "Error collecting GOG games");
        }
    }

    private void CollectUbisoftGames()
    {
        try
        {
            var collected = UbisoftLauncherBuilder.Collect(_repository, _iconStorage);
            _counts["Ubisoft"] = collected.Count();
        }
        catch (Exception e)
        {
            Log.Error(e, "Error collecting Ubisoft games");
        }
    }

    private void CollectBlizzardGames()
    {
        try
        {
            var collected = BlizzardLauncherBuilder.Collect(_repository, _iconStorage);
            // Without this catch an exception here would reach Parallel.Invoke and end the whole
            // Collect call, which would skip the summary log.
            _counts["Blizzard"] = collected.Count();
        }
        catch (Exception e)
        {
            Log.Error(e, "Error collecting Blizzard games");
        }
    }
}
