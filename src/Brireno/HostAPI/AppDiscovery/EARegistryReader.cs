/*
 * Reads EA games from the 32-bit view of the Windows uninstall registry key. Each subkey whose
 * publisher mentions Electronic Arts and that has a display name becomes a game. Its executable is
 * taken from the DisplayIcon value or, failing that, searched for under InstallLocation. Entries
 * with no existing executable are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

internal static class EARegistryReader
{
    /// <summary>
    /// Returns the executable part of a DisplayIcon value only when that file exists; blank input
    /// or a missing file gives null.
    /// </summary>
    private static string? ExtractExecutableFromDisplayIcon(string displayIcon)
    {
        if (string.IsNullOrWhiteSpace(displayIcon))
        {
            return null;
        }

        var exePath = GameLauncherHelpers.ExtractExecutablePathFromCommandLine(displayIcon);
        if (File.Exists(exePath))
        {
            return exePath;
        }

        return null;
    }

    internal static List<CollectedGameWithIconPaths<CollectedWin32>> ReadInstalledGames(Repository repository)
    {
        var games = new List<CollectedGameWithIconPaths<CollectedWin32>>();
        // Looked up once and shared as the second icon path of every game found.
        var launcherExe = GameLauncherHelpers.FindLauncherExecutable(repository, "EA App", "EA Desktop");

        try
        {
            // WOW6432Node holds the uninstall entries of 32-bit programs on 64-bit Windows; a
            // missing key yields an empty list.
            using var uninstallKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall");
            if (uninstallKey == null)
            {
                return games;
            }

            foreach (var subKeyName in uninstallKey.GetSubKeyNames())
            {
                try
                {
                    using var subKey = uninstallKey.OpenSubKey(subKeyName);
                    if (subKey == null)
                    {
                        continue;
                    }

                    var publisher = subKey.GetValue("Publisher") as string;
                    // This is a case-insensitive substring match, so any publisher text containing
                    // Electronic Arts passes.
                    if (string.IsNullOrWhiteSpace(publisher) || !publisher.Contains("Electronic Arts", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    var displayName = subKey.GetValue("DisplayName") as string;
                    if (string.IsNullOrWhiteSpace(displayName))
                    {
                        continue;
                    }

                    var displayIcon = subKey.GetValue("DisplayIcon") as string;
                    var installLocation = subKey.GetValue("InstallLocation") as string;

                    var exePath = (string?)null;

                    if (!string.IsNullOrWhiteSpace(displayIcon))
                    {
                        exePath = ExtractExecutableFromDisplayIcon(displayIcon);
                    }

                    // The folder search is a fallback, used only when DisplayIcon gave nothing
                    // usable and the install folder exists.
                    if (exePath == null && !string.IsNullOrWhiteSpace(installLocation) && Directory.Exists(installLocation))
                    {
                        exePath = GameLauncherHelpers.FindMainExecutable(installLocation, SearchOption.AllDirectories);
                    }

                    // This is the final gate for both sources: no path, or a path that does not
                    // exist, skips the entry.
                    if (string.IsNullOrWhiteSpace(exePath) || !File.Exists(exePath))
                    {
                        continue;
                    }

                    // The id is built from the executable path the same way as in the folder
                    // reader.
                    var id = ApplicationId.CreateForShortcut(exePath, string.Empty);
                    var app = new CollectedWin32(displayName, exePath, id, ApplicationKind.Game, "EA");
                    games.Add(new CollectedGameWithIconPaths<CollectedWin32>(app, [exePath, launcherExe]));
                }
                catch (Exception ex)
                {
                    // A bad subkey is logged and skipped, and the scan moves on to the next one.
                    Log.Debug(ex, "Error reading EA game registry key {KeyName}", subKeyName);
                }
            }
        }
        catch (Exception ex)
        {
            // An outer failure is logged, and the games gathered so far are still returned.
            Log.Error(ex, "Error scanning EA registry entries");
        }

        return games;
    }
}
