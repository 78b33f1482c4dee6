using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Storage.FileSystem;
using Windows.Win32.System.Com;
using Windows.Win32.UI.Shell;
using Serilog;
using CsBindgen;
using static Brireno.Utils.SpanStringUtils;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Builds <see cref="CollectedLink"/> instances from Windows shortcut files
/// (.lnk, .url, .appref-ms). Coordinates the IShellLink COM interface to extract
/// target paths, icon locations, and application metadata.
/// </summary>
internal static class ShortcutApplicationBuilder
{
    private static readonly string InstallersDirectory = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Installer");

    /// <summary>
    /// Directories to scan for shortcut source files. All paths are resolved dynamically
    /// via <see cref="Environment.GetFolderPath(Environment.SpecialFolder)"/>.
    /// </summary>
    internal static readonly HashSet<(string Path, uint Depth)> SourcePaths = new()
    {
        (Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory), 0),
        (Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), 0),
        (Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu), 5),
        (Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), 5),
    };

    /// <summary>
    /// Folders that should never produce shortcut-based application discovery, even if they
    /// are scanned indirectly through a broader source folder such as CommonDesktopDirectory.
    /// </summary>
    internal static readonly HashSet<string> ExcludedSourcePaths = new(StringComparer.OrdinalIgnoreCase)
    {
        Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup),
        Environment.GetFolderPath(Environment.SpecialFolder.Startup),
    };

    /// <summary>
    /// File extensions to scan for. Includes native Windows shortcuts (.lnk),
    /// ClickOnce/Store apps (.appref-ms), and web shortcuts (.url).
    /// </summary>
    internal static readonly string[] SourceExtensions = [".lnk", ".appref-ms", ".url"];

    /// <summary>
    /// Target extensions that represent launchable applications.
    /// Shortcuts pointing to other file types are skipped (e.g. .desktop launchers from Parallels Tools).
    /// </summary>
    internal static readonly HashSet<string> ExecutableExtensions = new(StringComparer.OrdinalIgnoreCase)
    {
        ".exe", ".msc", ".bat",
    };

    private static bool _broke = false;

    /// <summary>
    /// Parses a .lnk shortcut file and returns application metadata and icon extraction callback
    /// if the shortcut points to a valid launcher. Uses IShellLink COM interface to extract
    /// target path, icon location, and expand environment variables.
    /// </summary>
    /// <param name="linkPath">Path to the .lnk shortcut file</param>
    /// <returns>Application metadata and icon extraction function, or null if shortcut should be skipped</returns>
    internal static (CollectedLink Metadata, Func<IconStorage.Icon?> GetIcon)? CollectedApplicationFromLink(string linkPath)
    {
        // The link object is created on whichever thread calls this; the collector calls it from
        // STA worker threads that have already initialized COM.
        IShellLinkW shellLink = new ShellLink() as IShellLinkW;
        IPersistFile persistFile = shellLink as IPersistFile;

        // Every early return below still runs the finally block, so both COM references are
        // released on each path.
        try
        {
            //If the shortcut is in an excluded folder (e.g. Startup), skip it
            if (Path.GetDirectoryName(linkPath) is { } linkFolder && ExcludedSourcePaths.Contains(linkFolder))
            {
                Log.Verbose("Skipping shortcut '{Path}' in excluded folder '{Folder}'", linkPath, linkFolder);
                return null;
            }

            //In the case that's an Uninstall shortcut, we skip for now
            var linkName = Path.GetFileNameWithoutExtension(linkPath);
            if (linkName.StartsWith("Uninstall", StringComparison.OrdinalIgnoreCase))
            {
                Log.Verbose("Skipping uninstaller shortcut '{Path}'", linkPath);
                return null;
            }

            //Get shortcut's target path
            persistFile.Load(linkPath, STGM.STGM_DIRECT);
            // The 260-character buffer matches the classic MAX_PATH limit, so longer targets come
            // back cut short. The same buffer is reused below for the icon path.
            var targetPath = new Span<char>(new char[PInvoke.MAX_PATH]);
            WIN32_FIND_DATAW data = new WIN32_FIND_DATAW();
            // The raw-path flag leaves environment variables such as %ProgramFiles% in the result,
            // so they are expanded just below.
            shellLink.GetPath(targetPath, ref data, (uint)Windows.Win32.UI.Shell.SLGP_FLAGS.SLGP_RAWPATH);
            var targetPathString = targetPath.ToStringUpToNull();

            if (string.IsNullOrWhiteSpace(targetPathString))
            {
                Log.Verbose("Skipping shortcut '{Path}' with empty target", linkPath);
                return null;
            }

            targetPathString = Environment.ExpandEnvironmentVariables(targetPathString);
            // Normalizing to a full path lets the Installer-directory prefix checks compare like
            // with like, for example when a target contains "..\".
            targetPathString = Path.GetFullPath(targetPathString);

            //If target path is in the Installer directory, resolve the Windows Installer shortcut to its installed target
            if (targetPathString.StartsWith(InstallersDirectory, StringComparison.OrdinalIgnoreCase))
            {
                // Shortcuts created by Windows Installer point into the Installer cache rather
                // than at the installed program. If resolution fails, the original target is kept
                // and the next check then skips it.
                targetPathString = STACOMDispatcher.InvokeOnSTA(() => ResolveMsiShortcut(linkPath)) ?? targetPathString;
            }

            //If it's an Installer, it will skip
            if (targetPathString.StartsWith(InstallersDirectory, StringComparison.OrdinalIgnoreCase))
            {
                Log.Verbose("Skipping installer shortcut '{Path}' with target '{Target}'", linkPath, targetPathString);
                return null;
            }

            //Skip shortcuts whose target doesn't look like a launchable application (e.g. .desktop files from Parallels Tools)
            var targetExtension = Path.GetExtension(targetPathString);
            // The comparison ignores case, so ".EXE" matches. A target with no extension yields an
            // empty string and is skipped.
            if (!ExecutableExtensions.Contains(targetExtension))
            {
                Log.Verbose("Skipping shortcut '{Path}' with a target extension {Extension} that is not in the list of recognized applications extensions", linkPath, targetExtension);
                return null;
            }

            //Skip shortcuts whose target doesn't exist.
            if (!File.Exists(targetPathString))
            {
                Log.Verbose("Skipping shortcut '{Path}' with non-existent target '{Target}'", linkPath, targetPathString);
                return null;
            }

            //Skip shortcuts to 0-sized files (they aren't valid executables)
            if (new FileInfo(targetPathString).Length == 0)
            {
                Log.Verbose("Skipping shortcut '{Path}' with empty target file '{Target}'", linkPath, targetPathString);
                return null;
            }



            //Get shortcut's icon path
            targetPath[0] = '\0';
            // A negative index or an empty icon path means the link has no usable icon of its own.
            // The target itself is used instead, and the index stays null rather than being forced
            // to 0.
            int iconIndex = 0;
            int? iconIndexMaybe = null;
            shellLink.GetIconLocation(targetPath, out iconIndex);
            string iconFile = targetPath.ToStringUpToNull();

            if (iconIndex < 0 || string.IsNullOrWhiteSpace(iconFile))
            {
                iconFile = targetPathString;
            }
            else
            {
                iconFile = Environment.ExpandEnvironmentVariables(iconFile);
                iconIndexMaybe = iconIndex;
            }

            // This fires at most once per process, because the flag is static and never reset.
            if (!_broke && string.IsNullOrWhiteSpace(iconFile))
            {
                _broke = true;
                Debugger.Break();
            }

            //Get shortcut localized name
            Span<char> pszLocalizedName = new char[260];
            var localizedNameResult = PInvoke.SHGetLocalizedName(linkPath, pszLocalizedName, out int idsLocalizedName);

            if (localizedNameResult.Succeeded)
            {
                // This builds an indirect-string reference such as "@shell32.dll,-21787".
                // SHLoadIndirectString resolves it into the same buffer, and linkName keeps the
                // file name if either step fails.
                var value = $"@{pszLocalizedName.ToStringUpToNull()},-{idsLocalizedName}";
                var localizedNameResult2 = PInvoke.SHLoadIndirectString(value, pszLocalizedName);

                if (localizedNameResult2.Succeeded)
                {
                    linkName = pszLocalizedName.ToStringUpToNull();
                }
            }

            //Get shortcut arguments
            Span<char> argumentsSpan = new char[260];
            shellLink.GetArguments(argumentsSpan);
            string argumentsString = argumentsSpan.ToStringUpToNull();

            //Check if it's a PWA shortcut
            var appId = PwaHelper.GetAppId(argumentsString);
            // Only shortcuts whose arguments contain a PWA app id get a PWA identity. All others
            // are keyed on target plus arguments, so two links to one exe with different arguments
            // stay distinct.
            var pwaApp = appId is null ? null : new PwaApp(appId, PwaHelper.GetHost(targetPathString));

            var id = pwaApp is null
                ? ApplicationId.CreateForShortcut(targetPathString, argumentsString)
                : ApplicationId.CreateForPwa(pwaApp);

            var applicationId = new CollectedLink(
                linkPath,
                targetPathString,
                linkName,
                id,
                pwaApp,
                ApplicationKind.Application,
                Publisher: null);

            // Capture variables for lambda
            var capturedIconPath = iconFile;
            var capturedIconIndex = iconIndexMaybe;

            // The icon delegate does not run here. It runs later, after all workers finish, so it
            // dispatches to an STA thread itself rather than relying on the worker's apartment.
            return (applicationId, () =>
            {
                var png = STACOMDispatcher.InvokeOnSTA(() => PngIconExtractor.FromBinary(capturedIconPath, iconLocation: capturedIconIndex));
                if (png is null || png.Length == 0)
                {
                    Log.Verbose("Failed to extract icon from '{Path}' [link: {LinkPath}]", capturedIconPath, linkPath);
                    return null;
                }

                return new IconStorage.Icon(lightIcon: png);
            });
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error processing shortcut {LinkPath}'", linkPath);
        }
        finally
        {
            Marshal.ReleaseComObject(persistFile);
            Marshal.ReleaseComObject(shellLink);
        }

        return null;
    }

    /// <summary>
    /// Parses a .url shortcut file (e.g. Steam game links) and returns application metadata and icon
    /// extraction callback. Looks up the protocol handler in Registry to resolve the target executable.
    /// </summary>
    internal static (CollectedLink Metadata, Func<IconStorage.Icon?> GetIcon)? CollectedApplicationFromUrlLink(string linkPath)
    {
        // A missing key returns an empty string, never null, because the default value passed
        // below is empty.
        string? url = GetProfileString(linkPath, "URL");

        // URL format must be: scheme://remainder
        int idx = url.IndexOf("://", StringComparison.Ordinal);
        if (idx == -1)
        {
            return null;
        }

        // Extract the protocol scheme (e.g. "steam://", "https://")
        var urlKey = url[..idx];

        // Try to find the protocol handler in Registry (e.g. HKEY_CLASSES_ROOT\steam\shell\open\command)
        using var driveKey = Registry.ClassesRoot.OpenSubKey(urlKey);
        if (driveKey is null)
        {
            return null;
        }

        using var cmdKey = driveKey.OpenSubKey(@"shell\open\command");
        if (cmdKey is null)
        {
            Log.Verbose("No 'shell/open/command' subkey found");
            return null;
        }

        if (cmdKey.GetValue(string.Empty) is not string defValue)
        {
            Log.Verbose("No default command value found");
            return null;
        }

        int? iconIndex = GetProfileInt(linkPath, "IconIndex");
        string? iconFile = GetProfileString(linkPath, "IconFile");
        if (string.IsNullOrEmpty(iconFile))
        {
            // With no IconFile entry, the icon comes from the executable named in the protocol's
            // open command.
            iconFile = GetAppPath(defValue);
        }

        // The URL itself, not the handler command, identifies the app. Many links that share one
        // handler, such as steam, each stay distinct.
        var id = ApplicationId.CreateForShortcut(url, string.Empty);

        var appLink = new CollectedLink(
            linkPath,
            defValue,
            Path.GetFileNameWithoutExtension(linkPath),
            id,
            null,
            ApplicationKind.Application,
            null);

        // Capture variables for lambda
        var capturedIconFile = iconFile;
        // A missing IconIndex becomes 0, the first icon in the file.
        var capturedIconIndex = iconIndex ?? 0;

        return (appLink, () =>
        {
            var png = STACOMDispatcher.InvokeOnSTA(() => PngIconExtractor.FromBinary(capturedIconFile, iconLocation: capturedIconIndex));
            if (png is null || png.Length == 0)
            {
                Log.Verbose("Failed to extract icon from '{Path}' [link: {LinkPath}]", capturedIconFile, linkPath);
                return null;
            }

            return new IconStorage.Icon(lightIcon: png);
        });
    }

    /// <summary>
    /// Parses a .appref-ms shortcut file (ClickOnce/Store app references) and returns application
    /// metadata and icon extraction callback. Reads the .appref-ms file containing a URL to the
    /// installed application manifest (.application), extracts the app name, and attempts icon
    /// extraction from the file itself, its shell icon, or the ClickOnce store.
    /// </summary>
    /// <param name="appRefPath">Path to the .appref-ms shortcut file</param>
    /// <returns>Application metadata and icon extraction function, or null if parsing fails</returns>
    internal static (CollectedLink Metadata, Func<IconStorage.Icon?> GetIcon)? CollectedApplicationFromAppRef(string appRefPath)
    {
        try
        {
            // Skip references in excluded folders (e.g. Startup)
            if (Path.GetDirectoryName(appRefPath) is { } appRefFolder && ExcludedSourcePaths.Contains(appRefFolder))
            {
                return null;
            }

            // Read the .appref-ms file content which should contain a URL
            ReadOnlySpan<char> targetUrl = File.ReadAllText(appRefPath).AsSpan().Trim();
            // Text after '#' holds the deployment identity. The part before it is the URL used for
            // the app id.
            int commentIndex = targetUrl.IndexOf('#');
            ReadOnlySpan<char> urlPart = commentIndex >= 0 ? targetUrl[..commentIndex] : targetUrl;
            if (urlPart.IsEmpty || urlPart.IsWhiteSpace())
            {
                Log.Debug("Invalid .appref-ms file format in '{Path}'", appRefPath);
                return null;
            }

            string url = urlPart.ToString();

            // Extract the application name from the filename
            string appName = Path.GetFileNameWithoutExtension(appRefPath);
            if (appName.StartsWith("Uninstall", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            // Create application ID
            var id = ApplicationId.CreateForShortcut(url, string.Empty);

            var appLink = new CollectedLink(
                appRefPath,
                appRefPath, // For .appref-ms we use the refPath as we don't know the exact target
                appName,
                id,
                null,
                ApplicationKind.Application,
                null);

            // Capture variables for lambda
            var capturedAppRefPath = appRefPath;
            string? capturedAppName = null;
            if (commentIndex >= 0 && commentIndex + 1 < targetUrl.Length)
            {
                ReadOnlySpan<char> fragment = targetUrl[(commentIndex + 1)..];
                int commaIndex = fragment.IndexOf(',');
                // The name is taken only when text comes before the first comma. For
                // "#MyApp.application, Culture=neutral", it yields "MyApp".
                if (commaIndex > 0)
                {
                    ReadOnlySpan<char> namePart = fragment[..commaIndex].Trim();
                    if (namePart.EndsWith(".application", StringComparison.OrdinalIgnoreCase))
                    {
                        namePart = namePart[..^".application".Length];
                    }

                    capturedAppName = namePart.ToString();
                }
            }

            return (appLink, () =>
            {
                // Try to extract icon from the file itself, then from its shell icon
                byte[]? png = null;
                // Each fallback runs only if the previous one returned null. A zero-length result
                // from the first attempt stops the chain and is rejected at the end.
                png = STACOMDispatcher.InvokeOnSTA(() => PngIconExtractor.FromBinary(capturedAppRefPath, iconLocation: 0));

                if (png is null)
                {
                    png = STACOMDispatcher.InvokeOnSTA(() =>
                    {
                        using var icon = NativeMethods.GetFileInfoIcon(capturedAppRefPath);
                        if (icon is not null)
                        {
                            using var bitmap = icon.ToBitmap();
                            using var stream = new MemoryStream();
                            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                            return stream.ToArray();
                        }
                        return null;
                    });
                }

                // Final fallback: search the ClickOnce store for the .exe directly
                if (png is null && !string.IsNullOrEmpty(capturedAppName))
                {
                    string clickOnceStoreRoot = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "Apps", "2.0");

                    if (Directory.Exists(clickOnceStoreRoot))
                    {
                        string exeName = capturedAppName + ".exe";
                        // The ClickOnce store nests executables under generated folder names, so a
                        // depth-limited search is used. The first match by file name wins.
                        string? exePath = Brireno.Utils.File.EnumerateFilesEx(clickOnceStoreRoot, exeName, maxDepth: 3).FirstOrDefault();
                        if (!string.IsNullOrEmpty(exePath))
                        {
                            png = STACOMDispatcher.InvokeOnSTA(() => PngIconExtractor.FromBinary(exePath, iconLocation: 0));
                        }
                    }
                }

                if (png is null || png.Length == 0)
                {
                    Log.Verbose("Failed to extract icon from .appref-ms file '{Path}'", capturedAppRefPath);
                    return null;
                }

                return new IconStorage.Icon(lightIcon: png);
            });
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Error processing .appref-ms file '{Path}'", appRefPath);
        }

        return null;
    }

    /// <summary>
    /// Cleans up application path by removing quotes, command-line arguments, and normalizing
    /// executable paths. Extracts the executable path from command strings that may include
    /// additional flags or arguments (e.g. Command = "C:\App\app.exe --flag").
    /// </summary>
    private static string GetAppPath(string command)
    {
        command = command.Trim();

        // Check if the command includes ".exe" and trim everything after it
        int exeIndex = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
        if (exeIndex != -1)
        {
            // The +4 keeps the ".exe" itself. For "\"C:\\App\\app.exe\" --flag", this gives
            // "\"C:\\App\\app.exe", and the quotes are stripped next.
            command = command[..(exeIndex + 4)];
        }

        // Remove quotes
        command = command.Replace("\"", string.Empty);

        return command;
    }

    #region INI Profile Parsing

    /// <summary>
    /// Reads an integer value from an INI file [InternetShortcut] section.
    /// Windows .url files are INI format with an InternetShortcut section.
    /// </summary>
    private static int? GetProfileInt(string filePath, string key)
    {
        string? profileString = GetProfileString(filePath, key);
        if (string.IsNullOrEmpty(profileString))
        {
            return null;
        }

        // A non-numeric IconIndex throws a FormatException. Nothing in this method or in the URL
        // builder catches it, so it reaches the collector's per-file catch.
        return Convert.ToInt32(profileString);
    }

    private static string GetProfileString(string filePath, string key)
    {
        Span<char> returnBuffer = new char[1024];
        PInvoke.GetPrivateProfileString("InternetShortcut", key, string.Empty, returnBuffer, filePath);
        return returnBuffer.ToStringUpToNull();
    }

    #endregion

    /// <summary>
    /// Resolves a Windows Installer (.msi) shortcut to its installed target executable.
    /// Uses the Windows Installer SDK's MsiGetShortcutTarget to extract component and product codes,
    /// then calls MsiGetComponentPath to locate the installed executable path.
    /// Returns null on failure; caller should fall back to the original target.
    /// </summary>
    /// <param name="shortcutPath">Path to the .lnk shortcut file</param>
    /// <returns>Full path to the installed executable, or null if resolution fails</returns>
    public static unsafe string? ResolveMsiShortcut(string shortcutPath)
    {
        // Buffers for Windows Installer Identifiers (39 characters): For more details check https://learn.microsoft.com/en-us/windows/win32/msi/guid
        Span<char> productCode = stackalloc char[39];
        // The Windows Installer identifiers are GUID strings: 38 characters plus a terminator.
        Span<char> featureId = stackalloc char[100];
        Span<char> componentCode = stackalloc char[39];

        // First call extracts the Product Code, Feature ID, and Component Code from the .lnk file
        uint result = PInvoke.MsiGetShortcutTarget(shortcutPath, productCode, featureId, componentCode);
        if (result != 0) return null;

        // Second call retrieves the actual path on disk for that specific installed component
        Span<char> installedPath = stackalloc char[260];
        uint pathLen = (uint)installedPath.Length;

        var componentCodeString = componentCode.ToStringUpToNull();
        var productCodeString = productCode.ToStringUpToNull();
        var menuItemPath = PInvoke.MsiGetComponentPath(productCodeString, componentCodeString, installedPath, &pathLen);

        // Only return the path if the component state is positive (e.g. INSTALLSTATE_LOCAL is 3)
        return menuItemPath <= 0 ? null : installedPath.ToStringUpToNull();
    }
}
