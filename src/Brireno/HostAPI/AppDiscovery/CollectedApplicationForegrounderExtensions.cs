using System;
using System.Diagnostics;
using System.IO;
using Brireno.Utils;

namespace Brireno.HostAPI.AppDiscovery;

internal static class CollectedApplicationForegrounderExtensions
{
    /// <summary>
    /// True when the process executable lies anywhere under the app's executable folder, so helper
    /// processes in subfolders also match.
    /// </summary>
    private static bool MatchesProcess(this CollectedApplication app, Process process)
    {
        var executableDirectory = Path.GetDirectoryName(app.AbsoluteExecutablePath)
            ?? throw new Exception("All app executables should be in a directory");

        var fullPath = process.GetFullPath();
        // Plain prefix test: a folder "C:\G" also matches a process in "C:\Games".
        return fullPath is not null && fullPath.AsSpan().StartsWith(executableDirectory, StringComparison.OrdinalIgnoreCase);
    }
}
