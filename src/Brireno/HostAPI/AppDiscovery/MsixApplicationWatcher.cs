/*
 * Keeps the application repository in step with MSIX packages installed, updated or removed for
 * the current user. Watch subscribes three handlers to the user's package catalog. Each handler
 * ignores progress notifications until IsComplete is set, then does its work on the thread pool.
 * Installs and updates rebuild applications through MsixApplicationBuilder, store them, register
 * their icon loaders with IconStorage and raise InstalledOrUpdatedEvent. Uninstalls remove the
 * package family's applications and raise UninstalledEvent for each, and disposal detaches the
 * handlers.
 */
using IDisposableGenerator;
using Icon = Brireno.HostAPI.AppDiscovery.IconStorage.Icon;
using Brireno.Utils;
using System.Windows;
using Windows.ApplicationModel;
using Windows.Foundation;

namespace Brireno.HostAPI.AppDiscovery;

[GenerateDispose(false)]
internal partial class MsixApplicationWatcher : IApplicationsWatcher
{
    private readonly Repository repository;
    private readonly IconStorage iconStorage;
    /// <summary>
    /// Opened when the watcher is created, but no events are handled until Watch subscribes.
    /// </summary>
    private readonly PackageCatalog catalog = PackageCatalog.OpenForCurrentUser();
    private readonly IApplicationsWatcher.ApplicationEvent onApplicationEvent;
    private bool isDisposed = false;

    internal MsixApplicationWatcher(Repository repository,
        IconStorage iconStorage,
        IApplicationsWatcher.ApplicationEvent onApplicationEvent)
    {
        this.repository = repository;
        this.iconStorage = iconStorage;
        this.onApplicationEvent = onApplicationEvent;
    }

    public void Watch()
    {
        catalog.PackageInstalling += OnPackageInstall;
        catalog.PackageUpdating += OnPackageUpdate;
        catalog.PackageUninstalling += OnPackageUninstall;
    }

    private void OnPackageUninstall(PackageCatalog sender, PackageUninstallingEventArgs args)
    {
        // Uninstall events also arrive while the operation is in progress; only the completed
        // notification removes applications.
        if (!args.IsComplete)
        {
            return;
        }
        Task.Run(() =>
        {
            Serilog.Log.Debug("Package uninstalled with id: {PackageId}", args.Package.Id.FamilyName);
            
            // Remove all applications belonging to this package family from the repository
            var removedApplications = repository.RemoveByPackageFamilyName(args.Package.Id.FamilyName);

            if (removedApplications.Count > 0)
            {
                Serilog.Log.Debug("Removed {Count} applications for package {PackageId}", removedApplications.Count, args.Package.Id.FamilyName);
                
                // Send uninstalled event for each removed application
                foreach (var applicationId in removedApplications)
                {
                    onApplicationEvent(new IApplicationsWatcher.UninstalledEvent(applicationId));
                }
            }
            else
            {
                Serilog.Log.Warning("No applications found to remove for package {PackageId}", args.Package.Id.FamilyName);
            }
        });
    }

    private void OnPackageUpdate(PackageCatalog sender, PackageUpdatingEventArgs args)
    {
        // Brireno's own update is checked before IsComplete, so shutdown starts on the first
        // updating notification. The handler unsubscribes first so later progress events queue no
        // further shutdowns, and Shutdown is dispatched through the WPF dispatcher.
        if (args.SourcePackage.Id.FullName == Msix.CurrentBrirenoPackageFullName)
        {
            Serilog.Log.Warning("Brireno is being updated -> shutting down {DisplayName}", args.SourcePackage.DisplayName);
            catalog.PackageUpdating -= OnPackageUpdate;
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                Application.Current.Shutdown();
            });
        }
        else
        {
            if (!args.IsComplete)
            {
                return;
            }

            Task.Run(async() =>
            {
                var applications = await MsixApplicationBuilder.CollectedApplicationFromPackage(args.TargetPackage);
                if (applications.Count == 0)
                {
                    Serilog.Log.Debug("Package application updated {PackageId} led to a null application.", args.TargetPackage.Id.FamilyName);
                    return;
                }

                Serilog.Log.Debug("Package updated: {PackageId}", args.TargetPackage.Id.FamilyName);

                foreach (var (application, iconResolver) in applications)
                {
                    // Updates use Replace where installs use Add, so the repository entry for this
                    // application is overwritten.
                    repository.Replace(application);
                    iconStorage.RegisterExtractionTask(application.Id.Guid, iconResolver);

                    onApplicationEvent(new IApplicationsWatcher.InstalledOrUpdatedEvent(application.Id, application.DisplayName));
                }
            });
        }
    }

    private void OnPackageInstall(PackageCatalog sender, PackageInstallingEventArgs args)
    {
        if (!args.IsComplete)
        {
            return;
        }

        Task.Run(async () =>
        {
            var applications = await MsixApplicationBuilder.CollectedApplicationFromPackage(args.Package);

            if (applications.Count == 0)
            {
                Serilog.Log.Debug("Package application installed {PackageId} led to a null application.", args.Package.Id.FamilyName);
                return;
            }

            Serilog.Log.Debug("Package installed: {PackageId}", args.Package.Id.FamilyName);

            foreach (var (application, iconResolver) in applications)
            {
                repository.Add(application);
                iconStorage.RegisterExtractionTask(application.Id.Guid, iconResolver);

                onApplicationEvent(new IApplicationsWatcher.InstalledOrUpdatedEvent(application.Id, application.DisplayName));
            }
        });
    }

    /// <summary>
    /// Marked to run on dispose: it detaches the three handlers that Watch subscribed.
    /// </summary>
    [CallOnDispose]
    private void UnsubscribeFromEvents()
    {
        catalog.PackageInstalling -= OnPackageInstall;
        catalog.PackageUpdating -= OnPackageUpdate;
        catalog.PackageUninstalling -= OnPackageUninstall;
    }

}
