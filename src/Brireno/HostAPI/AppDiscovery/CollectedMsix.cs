/*
 * Represents a packaged app from an app list entry, launching and uninstalling it through the
 * Windows packaging APIs instead of a file path.
 */
using System;
using System.IO;
using Path = System.IO.Path;
using System.Threading.Tasks;
using Brireno.Utils;
using AppListEntry = Windows.ApplicationModel.Core.AppListEntry;
using PackageManager = Windows.Management.Deployment.PackageManager;

namespace Brireno.HostAPI.AppDiscovery;

internal sealed record CollectedMsix(
    AppListEntry App,
    string? InstalledPath,
    string? ExecutableName,
    string DisplayName,
    ApplicationId Id,
    PwaApp? Pwa,
    string? FamilyName,
    ApplicationKind Kind = ApplicationKind.Application,
    string? Publisher = null) : CollectedApplication(DisplayName, Id, Pwa, Kind, Publisher)
{
    internal override void Open()
    {
        // The launch runs on the thread pool and is not awaited, so launch failures do not reach
        // the caller.
        Task.Run(App.LaunchAsync);
    }

    internal override void Open(string args)
    {
        Open();
    }

    internal override void RunAsAdministrator()
    {
        MsixAdministratorLauncher.RunAsAdministrator(DisplayName, InstalledPath, App);
    }

    /// <summary>
    /// Instead of opening the install folder, returns a non-empty message saying the folder cannot
    /// be accessed.
    /// </summary>
    internal override string Reveal()
    {
        return $"You don't have permission to access this app's folder: {InstalledPath}";
    }

    internal override async Task Uninstall()
    {
        await new PackageManager().RemovePackageAsync(App.AppInfo.Package.Id.FullName);
    }

    /// <summary>
    /// Null when no executable name is known; for example "C:\App" with "app.exe" gives
    /// "C:\App\app.exe". Path.Combine throws when InstalledPath is null.
    /// </summary>
    internal override string? AbsoluteExecutablePath => ExecutableName is null ? null : Path.Combine(InstalledPath, ExecutableName);
}
