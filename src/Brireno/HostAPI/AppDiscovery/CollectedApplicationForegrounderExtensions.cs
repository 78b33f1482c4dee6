using System;
using System.Diagnostics;
using System.IO;
using Brireno.Utils;
using CsBindgen;

namespace Brireno.HostAPI.AppDiscovery;

internal static class CollectedApplicationForegrounderExtensions
{
    /// <summary>
    /// True when the process executable lies anywhere under the app's executable folder, so helper
    /// processes in subfolders also match.
    /// </summary>
    private static bool MatchesProcess(this CollectedApplication app, Process process)
    {
        var executableDirectory = System.IO.Path.GetDirectoryName(app.AbsoluteExecutablePath)
            ?? throw new Exception("All app executables should be in a directory");

        var fullPath = process.GetFullPath();
        // The prefix ends at a separator, so a folder "C:\G" does not match a process in "C:\Games".
        var directoryPrefix = System.IO.Path.EndsInDirectorySeparator(executableDirectory) ? executableDirectory : executableDirectory + System.IO.Path.DirectorySeparatorChar;
        return fullPath is not null && fullPath.AsSpan().StartsWith(directoryPrefix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The ids of the processes that belong to the app: for a web app, the processes of its host
    /// browser; otherwise every process started from the app's executable folder. An app without
    /// an executable path has none.
    /// </summary>
    internal static IEnumerable<uint> GetProcessIds(this CollectedApplication app)
    {
        if (app.Pwa is { } pwa)
            return PwaHelper.GetHostProcesses(pwa.Host);

        if (string.IsNullOrEmpty(app.AbsoluteExecutablePath) || string.IsNullOrEmpty(System.IO.Path.GetDirectoryName(app.AbsoluteExecutablePath)))
            return [];

        var processIds = new List<uint>();
        foreach (var process in Process.GetProcesses())
        {
            using (process)
            {
                if (app.MatchesProcess(process))
                    processIds.Add((uint)process.Id);
            }
        }
        return processIds;
    }

    /// <summary>
    /// Hands the app's windows to the native side, which brings them to the front (or minimizes them
    /// when already in front and asked to); when the native side handles nothing, the app is opened.
    /// </summary>
    internal static unsafe void BringToForegroundOrRun(this CollectedApplication app, bool foregroundIfRunning, bool minimizeIfForeground)
    {
        var handled = WithWindowRequest(app, request => NativeContext.BringAppToForegroundOrRun(request, foregroundIfRunning, minimizeIfForeground) != 0);
        if (!handled)
            app.Open();
    }

    internal static unsafe void Minimize(this CollectedApplication app)
    {
        WithWindowRequest(app, request => NativeContext.MinimizeApp(request) != 0);
    }

    private unsafe delegate bool WindowRequestAction(FfiAppWindowRequest* request);

    /// <summary>
    /// Builds the request the native window calls take; its strings and ids stay pinned while the
    /// action runs.
    /// </summary>
    private static unsafe bool WithWindowRequest(CollectedApplication app, WindowRequestAction action)
    {
        var displayName = app.DisplayName ?? string.Empty;
        var executablePath = app.AbsoluteExecutablePath ?? string.Empty;
        var processIds = app.GetProcessIds().ToArray();
        var pwaAppId = app.Pwa?.Id ?? string.Empty;

        fixed (char* displayNamePtr = displayName)
        fixed (char* executablePathPtr = executablePath)
        fixed (uint* processIdsPtr = processIds)
        fixed (char* pwaAppIdPtr = pwaAppId)
        {
            var pwaInfo = new FfiPwaInfo
            {
                app_id_ptr = (ushort*)pwaAppIdPtr,
                app_id_len = (nuint)pwaAppId.Length,
                host = (byte)(app.Pwa?.Host ?? PwaHost.Unknown),
            };
            var request = new FfiAppWindowRequest
            {
                display_name_ptr = (ushort*)displayNamePtr,
                display_name_len = (nuint)displayName.Length,
                executable_path_ptr = (ushort*)executablePathPtr,
                executable_path_len = (nuint)executablePath.Length,
                process_ids_ptr = processIds.Length > 0 ? processIdsPtr : null,
                process_ids_count = (nuint)processIds.Length,
                pwa_info_ptr = app.Pwa is null ? null : &pwaInfo,
                brireno_pid = (uint)System.Environment.ProcessId,
            };
            return action(&request);
        }
    }
}
