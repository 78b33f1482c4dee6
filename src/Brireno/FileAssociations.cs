using Windows.ApplicationModel;
using Windows.ApplicationModel.Core;
using Windows.Management.Deployment;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Shell;
using Brireno.HostAPI.AppDiscovery;
using Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brireno.Utils;
using ApplicationId = Brireno.HostAPI.AppDiscovery.ApplicationId;

namespace Brireno;

internal static class FileAssociations
{
    /// <summary>
    /// Fixed upper bound on the array passed to Next; handlers beyond 100 are silently ignored.
    /// </summary>
    private const uint HandlerCount = 100; // max num of handlers to query for each file type

    /// <summary>
    /// Returns null when neither a desktop executable nor an installed package claims the type.
    /// </summary>
    public static async Task<CollectedApplication?> GetAssociatedApplication(string fileType)
    {
        // it involves getting the default application through AssocQueryStringW, and then looking that up
        ASSOCF flags = ASSOCF.ASSOCF_NONE;
        
        // first attempt to simply find the executable for the default file type program
        var executable = FileExtensionInfo(flags, ASSOCSTR.ASSOCSTR_EXECUTABLE, fileType);
        // Desktop executables are tried first; a packaged app only gets an APPID, so the
        // executable lookup comes back empty for it.
        if (!string.IsNullOrEmpty(executable))
        {
            return App.Current.HostApi.AppDiscoveryService.GetApplicationFromExecutablePath(executable);
        }

        // if none, see if its MSIX/UWP
        var appUserModelId = FileExtensionInfo(flags, ASSOCSTR.ASSOCSTR_APPID, fileType);
        if (string.IsNullOrEmpty(appUserModelId))
        {
            return null;
        }

        // An AppUserModelId has the form "Family!AppId"; the part before '!' is the package family
        // name. With no '!', the whole id is used.
        var split = appUserModelId.Split('!');
        var packageFamilyName = split[0];

        // get installed package
        var packageManager = new PackageManager();
        // Per the PackageManager API, an empty security id means the current user.
        var packages = packageManager.FindPackagesForUser(string.Empty); // empty user id = current user
        var package = packages.FirstOrDefault(item => item.Id.FamilyName == packageFamilyName);
        if (package is null)
        {
            return null;
        }

        IReadOnlyList<AppListEntry> appListEntries = await package.GetAppListEntriesAsync();
            
        // loop through each entry and check if the AppUserModelId matches the appUserModelId
        for (int i = 0; i < appListEntries.Count; i++)
        {
            var appListEntry = appListEntries[i];
            if (appListEntry.AppUserModelId == appUserModelId)
            {
                // The index i is part of the id, so it must match the order that
                // GetAppListEntriesAsync returns.
                var appId = ApplicationId.CreateForMsix(package.Id.FamilyName, appListEntry.AppUserModelId, i);
                return App.Current.HostApi.AppDiscoveryService.GetApplicationById(appId.IndexPath);
            }
        }

        return null;
    }
        
    public static string GetExecutable(string input)
        => FileExtensionInfo(ASSOCF.ASSOCF_NONE, ASSOCSTR.ASSOCSTR_EXECUTABLE, input);

    public static string GetApplicationFriendlyName(string input)
        => FileExtensionInfo(ASSOCF.ASSOCF_INIT_BYEXENAME, ASSOCSTR.ASSOCSTR_FRIENDLYAPPNAME, input);

    public static unsafe List<CollectedApplication> GetAssociatedApplications(string extension)
    {
        // A failed HRESULT yields an empty list, not null, so callers can enumerate the result
        // without checking.
        var hr = PInvoke.SHAssocEnumHandlers(extension, ASSOC_FILTER.ASSOC_FILTER_RECOMMENDED, out IEnumAssocHandlers handler);
        if (hr.Failed)
        {
            // this can happen when Windows can't find an association for the file type
            Log.Warning("SHAssocEnumHandlers returned null for {Extension}", extension);
            return new List<CollectedApplication>();
        }

        IAssocHandler[] handlerArray = new IAssocHandler[HandlerCount];
        // Unused slots stay null, which is why nulls are filtered out below.
        handler.Next(HandlerCount, handlerArray, null);

        return handlerArray
            .Where(handler => handler is not null)
            .Select(handler =>
            {
                // GetName gives the handler's executable path, and GetUIName gives its display
                // name, which is used as a fallback.
                handler.GetName(out var executablePath);
                handler.GetUIName(out var displayName);

                var application = App.Current.HostApi.AppDiscoveryService.GetApplicationFromExecutablePath(executablePath.ToString());
                if (application is not null)
                {
                    return application;
                }

                // we don't have a relevant executable path, just a friendly name, so get an application from that
                Log.Warning("No collected application for {Executable}", executablePath);
                // Fallback for handlers whose path is unknown to discovery, such as packaged apps;
                // a matching display name is enough.
                application = App.Current.HostApi.AppDiscoveryService.GetApplicationFromDisplayName(displayName.ToString());
                if (application is not null)
                {
                    return application;
                }

                // at this point we can't do anything more
                Log.Warning("No collected application for {Name}", displayName);

                return null;
            })
            .Where(application => application is not null)
            .ToList();
    }

    /// <summary>
    /// Gets all applications that could open a directory.
    /// This combines directory-specific handlers with text editors and terminal applications.
    /// </summary>
    /// <param name="directoryPath">The directory path to find applications for.</param>
    /// <returns>A list of applications that can open the directory.</returns>
    public static unsafe List<CollectedApplication> GetApplicationsForDirectory(string directoryPath)
    {
        var allApplications = new List<CollectedApplication>();
        // Dedupes by executable path without regard to case; apps with a null path all share the
        // "" key, so only the first of them is kept.
        var seenPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Each source is wrapped in its own try so a failure in one still lets the later sources
        // contribute.
        try
        {
            // Method 1: Use the shell's handlers registered for folders
            var hr = PInvoke.SHAssocEnumHandlers("Folder", ASSOC_FILTER.ASSOC_FILTER_RECOMMENDED, out IEnumAssocHandlers handler);
            if (!hr.Failed)
            {
                IAssocHandler[] handlerArray = new IAssocHandler[HandlerCount];
                handler.Next(HandlerCount, handlerArray, null);

                foreach (var h in handlerArray.Where(h => h is not null))
                {
                    h.GetName(out var executablePath);
                    h.GetUIName(out var displayName);

                    var application = App.Current.HostApi.AppDiscoveryService.GetApplicationFromExecutablePath(executablePath.ToString());
                    if (application is not null && !seenPaths.Contains(application.AbsoluteExecutablePath ?? ""))
                    {
                        allApplications.Add(application);
                        seenPaths.Add(application.AbsoluteExecutablePath ?? "");
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to get folder associations for {DirectoryPath}", directoryPath);
        }

        // Text editors are added after folder handlers, so a folder handler wins any duplicate
        // path.
        try
        {
            // Method 2: Add text editors and code editors as viable directory openers
            var textEditors = GetAssociatedApplications(".txt");
            foreach (var textEditor in textEditors)
            {
                if (!seenPaths.Contains(textEditor.AbsoluteExecutablePath ?? ""))
                {
                    allApplications.Add(textEditor);
                    seenPaths.Add(textEditor.AbsoluteExecutablePath ?? "");
                }
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to get text editor associations for {DirectoryPath}", directoryPath);
        }

        // Method 3: Add common terminal applications
        AddCommonTerminalApplications(allApplications, seenPaths);

        // The order is folder handlers, then text editors, then terminals; there may be none at
        // all.
        return allApplications;
    }

    /// <summary>
    /// Adds common terminal applications that can open directories.
    /// </summary>
    /// <param name="applications">The list to add terminals to.</param>
    /// <param name="existingAppPaths">The set of already found application paths.</param>
    private static void AddCommonTerminalApplications(List<CollectedApplication> applications, HashSet<string> existingAppPaths)
    {
        // Add well-known terminal applications
        var terminalApps = new[]
        {
            "Windows Terminal",
            "Terminal",
            "PowerShell",
            "Command Prompt",
            "Git Bash",
            "WSL",
            "Ubuntu",
            "Debian"
        };

        // Lookup is by display name; a name that matches nothing is skipped.
        foreach (var terminalName in terminalApps)
        {
            var terminalApp = App.Current.HostApi.AppDiscoveryService.GetApplicationFromDisplayName(terminalName);
            if (terminalApp is not null && !existingAppPaths.Contains(terminalApp.AbsoluteExecutablePath ?? ""))
            {
                applications.Add(terminalApp);
                existingAppPaths.Add(terminalApp.AbsoluteExecutablePath ?? "");
            }
        }

        // Also try to get Windows Terminal by executable path
        var wtApp = App.Current.HostApi.AppDiscoveryService.GetApplicationFromExecutablePath("wt.exe");
        // A lookup by path catches Windows Terminal when its display name matched none of the
        // names above.
        if (wtApp is not null && !existingAppPaths.Contains(wtApp.AbsoluteExecutablePath ?? ""))
        {
            applications.Add(wtApp);
            existingAppPaths.Add(wtApp.AbsoluteExecutablePath ?? "");
        }
    }

    /// <summary>
    /// Returns "" rather than null when no association exists, so callers test with IsNullOrEmpty.
    /// </summary>
    private static string FileExtensionInfo(ASSOCF flags, ASSOCSTR assocStr, string extension)
    {
        // get length first
        uint length = 0;
        // The first call has no buffer and only reports the needed length, which includes the
        // terminating null.
        PInvoke.AssocQueryString(flags | ASSOCF.ASSOCF_INIT_IGNOREUNKNOWN, assocStr, extension, null, default, ref length);

        if (length == 0)
        {
            // something failed, it can happen if there is no "default" app to open the filetype
            return "";
        }

        // The buffer is sized from the first call; the result is cut at the first null so the
        // terminator is not included.
        Span<char> outputBuffer = new char[length];
        PInvoke.AssocQueryString(flags | ASSOCF.ASSOCF_INIT_IGNOREUNKNOWN, assocStr, extension, null, outputBuffer, ref length);
        return outputBuffer.ToStringUpToNull();
    }
}
