/*
 * Collects helpers shared by the game-launcher collectors. They filter out helper executables by
 * file name, pull an executable path out of a command line, and extract a PNG icon from the first
 * usable candidate file. They also locate launcher executables through the repository, guess a
 * game's main executable, look up icon paths in the Uninstall and GameConfigStore registry keys,
 * run deferred manifest parsing, and split collected items into already-known and new. The
 * registry and file lookups catch exceptions, log them at Debug level and return null.
 */
using Microsoft.Win32;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CsBindgen;

namespace Brireno.HostAPI.AppDiscovery;

internal static class GameLauncherHelpers
{
    /// <summary>
    /// Patterns must stay lowercase, because the file name is lowercased and then compared
    /// ordinally; matching is by substring, so "launcher" also excludes a file such as
    /// "GameLauncher.exe".
    /// </summary>
    internal static readonly string[] IgnoredExecutablePatterns =
    [
        "taskmgr",
        "uninstall",
        "uninst",
        "setup",
        "install",
        "update",
        "launcher",
        "eauninstall",
        "redist",
        "vcredist",
        "directx",
        "dxsetup",
        "unity",
        "crashhandler",
        "epiconlineservicesinstaller",
    ];

    /// <summary>
    /// For example, "C:\G\Setup_x64.exe" becomes "setup_x64", which contains "setup", so the file
    /// is ignored.
    /// </summary>
    internal static bool IsIgnoredExecutable(string executablePath)
    {
        var filenameWithoutExt = Path.GetFileNameWithoutExtension(executablePath).ToLowerInvariant();
        return IgnoredExecutablePatterns.Any(pattern =>
            filenameWithoutExt.Contains(pattern, StringComparison.Ordinal));
    }

    /// <summary>
    /// Returns an empty string when the text has no ".exe". Otherwise it prefers the first token of
    /// a native command-line parse if that file exists, then a cut at the first ".exe". As a last
    /// resort it returns the first parsed token or the trimmed line, which may not exist on disk.
    /// </summary>
    internal static string ExtractExecutablePathFromCommandLine(string commandLine)
    {
        commandLine = commandLine.Trim();

        if (!commandLine.Contains(".exe", StringComparison.OrdinalIgnoreCase))
        {
            return string.Empty;
        }

        var parsed = NativeMethods.ParseCommandLine(commandLine);
        if (parsed is { Length: > 0 } && File.Exists(parsed[0]))
        {
            return parsed[0];
        }

        // Handles unquoted paths with spaces: for C:\Program Files\X\x.exe --arg the parser yields
        // "C:\Program", which does not exist, so the text up to and including ".exe" is used
        // instead.
        var exeIndex = commandLine.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
        if (exeIndex >= 0)
        {
            var trimmed = commandLine.Substring(0, exeIndex + ".exe".Length).Trim('"');
            if (File.Exists(trimmed))
            {
                return trimmed;
            }
        }

        // Callers must check File.Exists themselves, because this fallback value is not verified.
        return parsed is { Length: > 0 } ? parsed[0] : commandLine;
    }

    /// <summary>
    /// Candidates are tried in order, and null, blank or missing paths are skipped; the first
    /// non-null PNG is returned, or null when no candidate yields one.
    /// </summary>
    internal static byte[]? ExtractIcon(params string[] executablePaths)
    {
        foreach (var executablePath in executablePaths)
        {
            if (string.IsNullOrWhiteSpace(executablePath) || !File.Exists(executablePath))
            {
                continue;
            }

            var pngBytes = STACOMDispatcher.InvokeOnSTA(() =>
                PngIconExtractor.FromBinary(executablePath));

            if (pngBytes is not null)
            {
                return pngBytes;
            }
        }

        return null;
    }

    /// <summary>
    /// Only the first repository app whose display name contains the launcher name
    /// (case-insensitive) is checked for each name. If its path does not resolve to an existing
    /// file, the next launcher name is tried.
    /// </summary>
    internal static string? FindLauncherExecutable(Repository repository, params string[] launcherNames)
    {
        foreach (var launcherName in launcherNames)
        {
            var launcherApp = repository.GetSnapshot()
                .FirstOrDefault(app => app.DisplayName.Contains(launcherName, StringComparison.OrdinalIgnoreCase));

            if (launcherApp is null)
            {
                continue;
            }

            var launcherExe = launcherApp.AbsoluteExecutablePath;
            if (!string.IsNullOrWhiteSpace(launcherExe))
            {
                launcherExe = ExtractExecutablePathFromCommandLine(launcherExe);

                if (File.Exists(launcherExe))
                {
                    return launcherExe;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Picks the largest executable by file size after dropping ignored names; a file whose size
    /// cannot be read ranks as 0. Returns null when there are no executables, all are ignored, or
    /// the directory cannot be listed.
    /// </summary>
    internal static string? FindMainExecutable(string installPath,
                                               SearchOption searchOption = SearchOption.TopDirectoryOnly)
    {
        try
        {
            var executables = Directory.GetFiles(installPath, "*.exe", searchOption);

            if (executables.Length == 0)
            {
                return null;
            }

            return executables
                .Where(exe => !IsIgnoredExecutable(exe))
                .OrderByDescending(exe =>
                {
                    try
                    {
                        return new FileInfo(exe).Length;
                    }
                    catch
                    {
                        return 0L;
                    }
                })
                .FirstOrDefault();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error finding executable in {Path}", installPath);
            return null;
        }
    }

    /// <summary>
    /// Returns the DisplayIcon value only when it is an existing file path; a value with an icon
    /// index such as "C:\x.exe,0" fails File.Exists and yields null.
    /// </summary>
    internal static string? FindUninstallStoreDisplayIcon(string registryKeyName)
    {
        if (string.IsNullOrWhiteSpace(registryKeyName))
        {
            return null;
        }

        try
        {
            var subKey = $@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{registryKeyName}";
            using var key = Registry.LocalMachine.OpenSubKey(subKey);
            if (key is null)
            {
                return null;
            }

            var displayIcon = key.GetValue("DisplayIcon") as string;
            if (string.IsNullOrWhiteSpace(displayIcon) || !File.Exists(displayIcon))
            {
                return null;
            }

            return displayIcon;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error reading uninstall registry key {Key}", registryKeyName);
            return null;
        }
    }

    /// <summary>
    /// Returns the first existing MatchedExeFullPath, in subkey enumeration order, that contains
    /// installFoulder as a case-insensitive substring, so "C:\Games\Foo" also matches
    /// "C:\Games\FooBar\x.exe".
    /// </summary>
    internal static string? FindExecutableInGameConfigStore(string installFoulder)
    {
        if (string.IsNullOrWhiteSpace(installFoulder))
        {
            return null;
        }

        try
        {
            const string gameConfigPath = @"System\GameConfigStore\Children";
            using var key = Registry.CurrentUser.OpenSubKey(gameConfigPath);
            if (key is null)
            {
                return null;
            }

            foreach (var subKeyName in key.GetSubKeyNames())
            {
                try
                {
                    using var subKey = key.OpenSubKey(subKeyName);
                    if (subKey is null)
                    {
                        continue;
                    }

                    var matchedExe = subKey.GetValue("MatchedExeFullPath") as string;
                    if (!string.IsNullOrWhiteSpace(matchedExe) &&
                        matchedExe.Contains(installFoulder, StringComparison.OrdinalIgnoreCase) &&
                        File.Exists(matchedExe))
                    {
                        return matchedExe;
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Error reading GameConfigStore child key {Key}", subKeyName);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error accessing GameConfigStore");
        }

        return null;
    }

    /// <summary>
    /// Tries the Uninstall DisplayIcon first and falls back to GameConfigStore; a blank argument
    /// skips its source, and null means neither source produced a path.
    /// </summary>
    internal static string? GetRegistryIconPath(string registryKeyName, string installFoulder)
    {
        string? iconPath = null;
        if (!string.IsNullOrWhiteSpace(registryKeyName))
        {
            iconPath = FindUninstallStoreDisplayIcon(registryKeyName);
        }

        if (iconPath is null && !string.IsNullOrWhiteSpace(installFoulder))
        {
            iconPath = FindExecutableInGameConfigStore(installFoulder);
        }

        return iconPath;
    }

    /// <summary>
    /// Returns immediately; after the delay (500 ms by default) the manifest is parsed on a
    /// thread-pool thread. Parser exceptions are logged, a null result is logged at Verbose level,
    /// and the callback runs outside the try only for a non-null manifest.
    /// </summary>
    internal static void DelayedProcessManifest<T>(string manifestPath,
                                                    string action,
                                                    Func<string, T> parser,
                                                    Action<T> callback,
                                                    TimeSpan? delay = null)
        where T : class
    {
        Task.Run(async () =>
        {
            await Task.Delay(delay ?? TimeSpan.FromMilliseconds(500));
            T? manifest = null;
            try
            {
                manifest = parser(manifestPath);
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error parsing manifest {File} after {Action}", manifestPath, action);
            }

            if (manifest is not null)
            {
                callback(manifest);
            }
            else
            {
                Log.Verbose("Manifest {Action} at {Path} resulted in null", action, manifestPath);
            }
        });
    }

    /// <summary>
    /// First keeps one item per executable path (case-insensitive, first occurrence wins). Each
    /// remaining item is then matched against the repository by Id, then by case-insensitive
    /// display name. Matched items contribute the repository's own entry to AlreadyCollected, so
    /// two items matching the same existing app add it twice. Unmatched items go to
    /// NotYetCollected.
    /// </summary>
    internal static (List<CollectedApplication> AlreadyCollected, List<CollectedWin32> NotYetCollected)
        DeduplicateCollected(List<CollectedWin32> items,
                             Repository repository,
                             string publisher)
    {
        var localDedup = new Dictionary<string, CollectedWin32>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in items)
        {
            if (!localDedup.ContainsKey(item.ExecutablePath))
            {
                localDedup[item.ExecutablePath] = item;
            }
        }

        // When several repository apps share a name (ignoring case), the first in snapshot order
        // is the one reported as the match.
        var existingByName = repository.GetSnapshot()
            .Where(app => !string.IsNullOrEmpty(app.DisplayName))
            .GroupBy(app => app.DisplayName!, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

        var alreadyCollected = new List<CollectedApplication>();
        var notYetCollected = new List<CollectedWin32>();

        foreach (var item in localDedup.Values)
        {
            if (repository.TryGetById(item.Id, out var existingById))
            {
                alreadyCollected.Add(existingById);
                continue;
            }

            if (!string.IsNullOrEmpty(item.DisplayName) &&
                existingByName.TryGetValue(item.DisplayName, out var existingWithSameName))
            {
                alreadyCollected.Add(existingWithSameName);
                continue;
            }

            notYetCollected.Add(item);
        }

        return (alreadyCollected, notYetCollected);
    }

    /// <summary>
    /// Works like the CollectedWin32 overload, except that items are de-duplicated by TargetPath
    /// instead of executable path.
    /// </summary>
    internal static (List<CollectedApplication> AlreadyCollected, List<CollectedLink> NotYetCollected)
        DeduplicateCollected(List<CollectedLink> items,
                             Repository repository,
                             string publisher)
    {
        var localDedup = new Dictionary<string, CollectedLink>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in items)
        {
            if (!localDedup.ContainsKey(item.TargetPath))
            {
                localDedup[item.TargetPath] = item;
            }
        }

        var existingByName = repository.GetSnapshot()
            .Where(app => !string.IsNullOrEmpty(app.DisplayName))
            .GroupBy(app => app.DisplayName!, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

        var alreadyCollected = new List<CollectedApplication>();
        var notYetCollected = new List<CollectedLink>();

        foreach (var item in localDedup.Values)
        {
            if (repository.TryGetById(item.Id, out var existingById))
            {
                alreadyCollected.Add(existingById);
                continue;
            }

            if (!string.IsNullOrEmpty(item.DisplayName) &&
                existingByName.TryGetValue(item.DisplayName, out var existingWithSameName))
            {
                alreadyCollected.Add(existingWithSameName);
                continue;
            }

            notYetCollected.Add(item);
        }

        return (alreadyCollected, notYetCollected);
    }
}
