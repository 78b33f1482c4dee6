/*
 * Performs the full scan of MSIX packages installed for the current user, processing packages in
 * parallel. Each resulting application is added to the repository, and its icon loader is
 * registered in IconStorage. Collect blocks until every package finishes, then logs the count and
 * elapsed time; any failure is logged as a warning.
 */
using Windows.ApplicationModel;
using Windows.Management.Deployment;
using System.Threading.Tasks;
using System.Diagnostics;

namespace Brireno.HostAPI.AppDiscovery;

internal class MsixApplicationsCollector : IApplicationsCollector
{
    private Repository Repository;
    private IconStorage IconStorage;

    public MsixApplicationsCollector(Repository repository, IconStorage iconStorage)
    {
        Repository = repository;
        IconStorage = iconStorage;
    }

    /// <summary>
    /// Collects msix packages.
    /// </summary>
    public void Collect()
    {
        try
        {
            int collected = 0;
            var sw = Stopwatch.StartNew();
            // An empty user security id selects the current user. The async parallel loop is
            // waited on synchronously, so Collect returns only after the scan ends.
            Parallel.ForEachAsync(new PackageManager().FindPackagesForUser(string.Empty), async (package, _) =>
            {
                foreach (var (application, iconResolver) in await MsixApplicationBuilder.CollectedApplicationFromPackage(package))
                {
                    Repository.Add(application);
                    IconStorage.RegisterExtractionTask(application.Id.Guid, iconResolver);
                    // Loop bodies run concurrently, so the counter is incremented atomically.
                    Interlocked.Increment(ref collected);
                }
            }).GetAwaiter().GetResult();

            Serilog.Log.Information("[app-discovery] Collected {Count} MSIX apps in {ElapsedMs}ms", collected, sw.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            Serilog.Log.Warning(ex, "Error collecting MSIX packages");
        }
    }
}
