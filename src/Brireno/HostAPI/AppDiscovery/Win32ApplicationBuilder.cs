/*
 * Turns a known executable path into a collected Win32 entry plus a deferred icon loader;
 * FileExplorer and ControlPanel feed fixed paths into CollectedApplicationAtPath.
 */
using System;
using System.IO;
using File = System.IO.File;
using Path = System.IO.Path;
using JetBrains.Annotations;
using Serilog;
using Brireno.Utils;
using Windows.Win32.Foundation;

namespace Brireno.HostAPI.AppDiscovery;

internal class Win32ApplicationBuilder
{
    [CanBeNull]
    internal static (CollectedWin32, Func<IconStorage.Icon?>)? CollectedApplicationAtPath(string displayName, string path)
    {
        if (!File.Exists(path))
        {
            Log.Error("Unable to load application {Name} at {Path}", displayName, path);
            return null;
        }

        // Lower-casing the path gives paths that differ only in case the same input for the id.
        var applicationId = ApplicationId.CreateForMsi(path.ToLowerInvariant());

        var collected = new CollectedWin32(displayName, path, applicationId, ApplicationKind.Application, null);
        var capturedPath = path;

        return (collected, () =>
        {
            // Extraction runs only when the returned delegate is invoked, and it goes through
            // STACOMDispatcher onto an STA thread; null or empty bytes yield no icon.
            var bytes = STACOMDispatcher.InvokeOnSTA(() => PngIconExtractor.FromBinary(capturedPath));

            if (bytes == null || bytes.Length == 0)
            {
                Log.Warning("Unable to load application icon {Name} at {Path}", displayName, capturedPath);
                return null;
            }

            return new IconStorage.Icon(bytes);
        });
    }

    [CanBeNull]
    internal static (CollectedWin32, Func<IconStorage.Icon?>)? FileExplorer()
    {
        return CollectedApplicationAtPath("File Explorer", Explorer.DefaultExplorer);
    }

    [CanBeNull]
    internal static (CollectedWin32, Func<IconStorage.Icon?>)? ControlPanel()
    {
        // Uses the 32-bit system folder (SystemX86) rather than the native System folder.
        return CollectedApplicationAtPath("Control Panel", Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.SystemX86), "control.exe"));
    }

}
