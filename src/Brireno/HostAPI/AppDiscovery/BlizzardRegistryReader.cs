/*
 * Scans the 32-bit Uninstall registry key for Blizzard games and turns each into a CollectedWin32
 * paired with icon candidate paths. A subkey is kept only if its Publisher contains "Blizzard",
 * ignoring case, it has a DisplayName, and an executable can be resolved that exists on disk.
 * Failures on one subkey are logged at Debug and skipped. A failure on the whole scan is logged as
 * an error, and whatever was gathered so far is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

#nullable enable

internal static class BlizzardRegistryReader
{
    /// <summary>
    /// Parses the executable out of the DisplayIcon command line and accepts it only if that file
    /// exists.
    /// </summary>
    private static string? ExtractExecutableFromDisplayIcon(string displayIcon)
    {
        if (string.IsNullOrWhiteSpace(displayIcon))
            return null;

        var exePath = GameLauncherHelpers.ExtractExecutablePathFromCommandLine(displayIcon);
        
        if (File.Exists(exePath))
            return exePath;

        return null;
    }
    
    /// <summary>
    /// Last fallback: a recursive search of the install folder. Any exception from walking it is
    /// logged at Debug and turned into null.
    /// </summary>
    private static string? FindExecutableInInstallLocation(string installLocation)
    {
        if (string.IsNullOrWhiteSpace(installLocation) || !Directory.Exists(installLocation))
            return null;

        try
        {
            var exe = GameLauncherHelpers.FindMainExecutable(installLocation, SearchOption.AllDirectories);
            
            if (!string.IsNullOrWhiteSpace(exe) && File.Exists(exe))
                return exe;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error finding executable in install location {Location}", installLocation);
        }

        return null;
    }

    internal static List<CollectedGameWithIconPaths<CollectedWin32>> ReadInstalledGames(Repository repository)
    {
        var assets = new List<CollectedGameWithIconPaths<CollectedWin32>>();
        // Looked up once and used for every game as the second icon candidate, after the game's
        // own executable.
        var launcherPath = GameLauncherHelpers.FindLauncherExecutable(repository, "Battle.net", "Blizzard");

        try
        {
            // Only the WOW6432Node view is read, so uninstall entries registered solely under the
            // 64-bit key are not seen.
            using var uninstallKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall");
            
            if (uninstallKey == null)
                return assets;

            foreach (var subKeyName in uninstallKey.GetSubKeyNames())
            {
                // The per-key try block lets one unreadable entry be skipped without ending the
                // loop.
                try
                {
                    using var subKey = uninstallKey.OpenSubKey(subKeyName);
                    
                    if (subKey == null)
                        continue;

                    var publisher = subKey.GetValue("Publisher") as string;
                    
                    if (string.IsNullOrWhiteSpace(publisher) || !publisher.Contains("Blizzard", StringComparison.OrdinalIgnoreCase))
                        continue;

                    var displayName = subKey.GetValue("DisplayName") as string;
                    
                    if (string.IsNullOrWhiteSpace(displayName))
                        continue;

                    var displayIcon = subKey.GetValue("DisplayIcon") as string;
                    var installLocation = subKey.GetValue("InstallLocation") as string;

                    // Resolution order is DisplayIcon, then the game config store, then a
                    // recursive search. Each later step runs only while executablePath is still
                    // null.
                    string? executablePath = null;
                    
                    if (!string.IsNullOrWhiteSpace(displayIcon))
                        executablePath = ExtractExecutableFromDisplayIcon(displayIcon);

                    if (executablePath == null && !string.IsNullOrWhiteSpace(installLocation))
                        executablePath = GameLauncherHelpers.FindExecutableInGameConfigStore(installLocation);

                    if (executablePath == null && !string.IsNullOrWhiteSpace(installLocation))
                        executablePath = FindExecutableInInstallLocation(installLocation);

                    // Repeats the existence check because the config-store result is not checked
                    // on disk before this point.
                    if (string.IsNullOrWhiteSpace(executablePath) || !File.Exists(executablePath))
                        continue;
                    
                    // With empty arguments, the id is derived from "shortcut:" plus the lowercased
                    // executable path. Any shortcut to the same executable without arguments
                    // therefore maps to the same id.
                    var id = ApplicationId.CreateForShortcut(executablePath, string.Empty);

                    var asset = new CollectedWin32(
                        DisplayName: displayName,
                        ExecutablePath: executablePath,
                        Id: id,
                        Kind: ApplicationKind.Game,
                        Publisher: "Blizzard Entertainment"
                    );

                    // Icons are tried from the game executable first, then from the launcher.
                    assets.Add(new CollectedGameWithIconPaths<CollectedWin32>(asset, new[] { executablePath, launcherPath }));
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Error reading Blizzard game registry key {KeyName}", subKeyName);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error scanning Blizzard registry entries");
        }

        return assets;
    }
}
