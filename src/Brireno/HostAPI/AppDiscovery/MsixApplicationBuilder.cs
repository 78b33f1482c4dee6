/*
 * Turns an installed MSIX package into zero or more discovered applications, each paired with a
 * deferred function that loads its icon. CollectedApplicationFromPackage filters packages and
 * reads AppxManifest.xml once. It then hands each app list entry, with its index, to
 * GetEntryApplication, which matches the entry to its manifest Application node, detects
 * Edge-hosted PWAs and builds the application record. The icon function runs later: it asks
 * GetThemeAwareIconData for a light and a dark variant, and that method uses GetClosestSize to
 * form candidate asset file names. Failures are logged and become an empty list or a missing icon.
 */
using Icon = Brireno.HostAPI.AppDiscovery.IconStorage.Icon;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Windows.Foundation;
using Windows.Management.Deployment;
using Windows.Storage.Streams;
using Windows.System;
using Windows.Win32;
using Windows.Win32.Foundation;
using Wpf.Ui.Appearance;

namespace Brireno.HostAPI.AppDiscovery;

internal static class MsixApplicationBuilder
{
    /// <summary>
    /// Kept ascending: GetClosestSize keeps the first of two equally close sizes, so ties resolve
    /// to the smaller one.
    /// </summary>
    private static readonly int[] SupportedSizes = [16, 20, 24, 30, 32, 36, 40, 48, 60, 64, 72, 80, 96, 256];

    /// <summary>
    /// Returns one (application, icon loader) pair per app list entry that maps to a manifest
    /// Application node. The outer catch turns a package-level failure into an empty list with a
    /// warning. The inner catch covers manifest parsing and per-entry building with a debug log.
    /// </summary>
    internal static async Task<List<(CollectedApplication, Func<Icon>)>> CollectedApplicationFromPackage(Package package)
    {
        try
        {
            // Framework, resource and bundle packages are never reported as applications.
            if (package.IsFramework || package.IsResourcePackage || package.IsBundle)
            {
                return [];
            }

            // Brireno's own package is excluded so it never lists itself.
            if (package.Id.FullName == Utils.Msix.CurrentBrirenoPackageFullName)
            {
                return [];
            }

            string manifestPath = Path.Combine(package.InstalledLocation.Path, "AppxManifest.xml");
            if (!File.Exists(manifestPath))
            {
                Serilog.Log.Debug("AppxManifest.xml not found for package {PackageId}", package.Id.FullName);
                return [];
            }

            // A package with no app list entries produces no applications, whatever its manifest
            // declares.
            IReadOnlyList<AppListEntry> entries = await package.GetAppListEntriesAsync();
            if (entries.Count == 0)
            {
                return [];
            }

            try
            {
                // The manifest is parsed once per package. The same navigator serves every entry's
                // lookup and the deferred icon loaders.
                XPathDocument? document = new(manifestPath);
                XPathNavigator? navigator = document.CreateNavigator();

                XmlNamespaceManager nsManager = new(navigator.NameTable);
                // The ns prefix binds the foundation schema used to find Application nodes. The
                // uap prefix binds the schema used to find VisualElements in
                // GetThemeAwareIconData.
                nsManager.AddNamespace("ns", "http://schemas.microsoft.com/appx/manifest/foundation/windows10");
                nsManager.AddNamespace("uap", "http://schemas.microsoft.com/appx/manifest/uap/windows10");

                // ApplicationThemeManager.GetSystemTheme() determines whether the system is in light mode or dark mode
                ApplicationTheme systemTheme = ApplicationThemeManager.GetSystemTheme();

                List<(CollectedApplication, Func<Icon>)> collectedApplications = [];

                // Each entry's position in the list goes to ApplicationId.CreateForMsix along with
                // its AUMID. Entries that yield null are dropped.
                for (int i = 0; i < entries.Count; i++)
                {
                    var entry = entries[i];
                    var entryApp = await GetEntryApplication(package, navigator, nsManager, entry, i);

                    if (entryApp.HasValue)
                    {
                        collectedApplications.Add(entryApp.Value);
                    }
                }

                return collectedApplications;
            }
            catch (Exception ex)
            {
                Serilog.Log.Debug(ex, "Error reading AppxManifest.xml for package {PackageId}", package.Id.FullName);
                return [];
            }
        }
        catch (Exception exnet)
        {
            Serilog.Log.Warning(exnet, "Error collecting MSIX package for {PackageId}", package.Id.FullName);
            return [];
        }
    }

    /// <summary>
    /// Builds the application record synchronously and wraps it in a completed task. Returns null
    /// when the entry is null or when no manifest Application has a matching Id.
    /// </summary>
    private static Task<(CollectedApplication, Func<Icon>)?> GetEntryApplication(Package package, XPathNavigator navigator, XmlNamespaceManager nsManager, AppListEntry entry, int index)
    {
        if (entry is null)
        {
            return Task.FromResult<(CollectedApplication, Func<Icon>)?>(null);
        }

        string appUserModelId = entry.AppUserModelId;
        // An AppUserModelId has the form PackageFamilyName!AppId, so for Family_abc!App the
        // manifest Id searched for is App.
        string appId = appUserModelId.Split('!')[1];

        XPathNavigator? applicationNode = navigator.SelectSingleNode($"//ns:Application[@Id='{appId}']", nsManager);

        if (applicationNode is null)
        {
            return Task.FromResult<(CollectedApplication, Func<Icon>)?>(null);
        }

        PwaApp? pwaApp = null;
        var executable = applicationNode.GetAttribute("Executable", "");

        const string uapns = "http://schemas.microsoft.com/appx/manifest/uap/windows10/10";

        // HostId and Parameters are read from the uap10 namespace. An Application with HostId PWA
        // becomes an Edge PWA if its parameters contain an app id; otherwise it stays an ordinary
        // MSIX entry.
        var hostId = applicationNode.GetAttribute("HostId", uapns);
        if (hostId == "PWA")
        {
            var parameters = applicationNode.GetAttribute("Parameters", uapns);
            var pwaAppId = PwaHelper.GetAppId(parameters);
            if (pwaAppId is not null)
            {
                pwaApp = new PwaApp(pwaAppId, PwaHost.Edge);
            }
        }

        // PWA entries are identified by their web app id, and all others by package family name,
        // AUMID and entry index.
        ApplicationId applicationId = pwaApp is null
            ? ApplicationId.CreateForMsix(package.Id.FamilyName, appUserModelId, index)
            : ApplicationId.CreateForPwa(pwaApp);

        CollectedMsix? collectedMsix = new(
            entry,
            package.InstalledLocation.Path,
            executable,
            entry.DisplayInfo.DisplayName,
            applicationId,
            pwaApp,
            package.Id.FamilyName,
            ApplicationKind.Application,
            Publisher: null);

        // Icons are requested for a 48x48 box, which GetClosestSize maps to 48.
        Size boundingBox = new(48, 48);
        string packageLocation = package.InstalledLocation.Path;
        string packageIdFullName = package.Id.FullName;

        // The icon loader is not run here. It captures the package, the Application node and the
        // entry, and it blocks on the async icon calls whenever the caller invokes it.
        return Task.FromResult<(CollectedApplication, Func<Icon>)?>((collectedMsix, 
            new Func<Icon>(() =>
            {
                byte[]? iconData = null, iconDarkModeData = null;

                try
                {
                    // Each call gets its own clone of the Application node, so both lookups start
                    // from the same position.
                    iconData = GetThemeAwareIconData(package, applicationNode.Clone(), 
                        nsManager, boundingBox, useDarkMode: false).GetAwaiter().GetResult();

                    // When no light asset is found in the package, the platform logo for the entry
                    // is read at 48x48 and copied into a byte array.
                    if (iconData is null)
                    {
                        // Entry fallback for light mode only
                        iconData = entry.DisplayInfo.GetLogo(boundingBox).OpenReadAsync().AsTask().ContinueWith(t =>
                        {
                            using var stream = t.Result;
                            using MemoryStream memoryStream = new();
                            stream.AsStreamForRead().CopyTo(memoryStream);
                            return memoryStream.ToArray();
                        }).GetAwaiter().GetResult();
                    }

                    // Get dark mode variant for collection
                    iconDarkModeData = GetThemeAwareIconData(package, applicationNode.Clone(), 
                        nsManager, boundingBox, useDarkMode: true ).GetAwaiter().GetResult();
                }
                catch (Exception exnet)
                {
                    Serilog.Log.Debug(exnet, "Error reading icon for package {PackageId}", packageIdFullName);
                }

                // If neither icon was extracted, there is no icon
                if ((iconData is null || iconData.Length == 0) &&
                    (iconDarkModeData is null || iconDarkModeData.Length == 0))
                {                       
                    return null;
                }

                // Empty arrays become null, so Icon receives either real data or null for each
                // theme; at least one of the two is non-empty here.
                byte[]? iconDataResult = iconData?.Length > 0 ? iconData : null;
                byte[]? iconDarkModeDataResult = iconDarkModeData?.Length > 0 ? iconDarkModeData : null;

                return new Icon(iconDataResult, iconDarkModeDataResult);
            })));
    }

    /// <summary>
    /// Picks the supported size nearest to the larger side of the box. For 44x30 the requested size
    /// is 44; 40 and 48 are both 4 away, and 40 wins because only a strictly smaller difference
    /// replaces the current choice.
    /// </summary>
    private static int GetClosestSize(Size boundingBox)
    {
        var requested = (int)Math.Max(boundingBox.Width, boundingBox.Height);
        var closest = SupportedSizes[0];
        var difference = Math.Abs(SupportedSizes[0] - requested);
        for (var i = 1; i < SupportedSizes.Length; i++)
        {
            var current = Math.Abs(SupportedSizes[i] - requested);
            if (current < difference)
            {
                difference = current;
                closest = SupportedSizes[i];
            }
        }

        return closest;
    }

    /// <summary>
    /// Returns the bytes of the first existing asset among name variants of the Application's
    /// Square44x44Logo. It searches beside the declared path first, then under the package's Assets
    /// folder. Returns null when nothing matches or on any error.
    /// </summary>
    private static async Task<byte[]?> GetThemeAwareIconData(Package package, 
        XPathNavigator? applicationNode, 
        XmlNamespaceManager nsManager,
        Size boundingBox, 
        bool useDarkMode)
    {
        try
        {
            XPathNavigator? visualElements = applicationNode.SelectSingleNode(".//uap:VisualElements", nsManager);
            if (visualElements is null)
                return null;

            string? square44x44Logo = visualElements.GetAttribute("Square44x44Logo", "");
            if (string.IsNullOrEmpty(square44x44Logo))
                return null;

            // The manifest path is treated as a base name: candidates are built from its
            // directory, stem and extension, with qualifiers inserted.
            string assetPath = Path.Combine(package.InstalledLocation.Path, square44x44Logo);

            // Extract file details for pattern generation
            var directory = Path.GetDirectoryName(assetPath) ?? string.Empty;
            var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(assetPath);
            var extension = Path.GetExtension(assetPath);

            var size = GetClosestSize(boundingBox);
            // Candidates in priority order. With Assets\Logo.png and size 48, dark mode tries
            // Logo.targetsize-48_altform-unplated.png first, light mode tries
            // Logo.targetsize-48_altform-lightunplated.png first, and both end with plain
            // Logo.png.
            string[] pattern =
            [
                $"{fileNameWithoutExtension}.targetsize-{size}_altform-{(useDarkMode ? "" : "light")}unplated{extension}",
                $"{fileNameWithoutExtension}.targetsize-{size}{extension}",
                $"{fileNameWithoutExtension}.scale-100_altform-colorful_theme-{(useDarkMode ? "dark" : "light")}{extension}",
                $"{fileNameWithoutExtension}.scale-100{extension}",
                $"{fileNameWithoutExtension}{extension}",
            ];

            foreach (string? filePattern in pattern)
            {
                string? confirmAssetPath = Path.Combine(directory, filePattern);
                if (File.Exists(confirmAssetPath))
                {
                    return await File.ReadAllBytesAsync(confirmAssetPath);
                }
            }

            // Second pass: each candidate is used as a pattern for Utils.File.EnumerateFilesEx
            // with the argument 1, inside the Assets folder or a subfolder of it.
            string? assetsFolder = Path.Combine(package.InstalledLocation.Path, "Assets");
            if (Directory.Exists(assetsFolder))
            {
                string? square44x44LogoDirectory = Path.GetDirectoryName(square44x44Logo);
                if (square44x44LogoDirectory is not null)
                {
                    // For a logo such as Assets\Logo.png, the directory name Assets already ends
                    // the Assets path, so that folder is searched directly. A logo such as
                    // Images\Logo.png leads to Assets\Images.
                    string? assetFolderToCheck = assetsFolder.EndsWith(square44x44LogoDirectory) ? assetsFolder : Path.Combine(assetsFolder, square44x44LogoDirectory);
                    if (Directory.Exists(assetFolderToCheck))
                    {
                        foreach (string? filePattern in pattern)
                        {
                            string? fileMatch = Utils.File.EnumerateFilesEx(assetFolderToCheck, filePattern, 1).FirstOrDefault();
                            if (fileMatch is not null)
                            {
                                return await File.ReadAllBytesAsync(fileMatch);
                            }
                        }
                    }
                }
            }
             
            Serilog.Log.Debug("No suitable icon found for package {PackageId}", package.Id.FullName);
            return null;
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Error extracting theme-aware icon for package {PackageId}", package.Id.FullName);
            return null;
        }
    }
}
