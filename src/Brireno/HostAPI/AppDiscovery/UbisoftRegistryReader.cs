/*
 * Builds the list of installed launcher games from the 32-bit registry view. Game ids are the
 * subkey names under the launcher's Installs key, and each id's display name and icon come from
 * its matching entry under the Windows Uninstall key. Both the watcher and the builder call
 * ReadInstalledGames, so both see the same ids, names and launch URIs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

// Common registry reader for Ubisoft games
internal static class UbisoftRegistryReader
{
    /// <summary>
    /// Matches a lowercase letter directly followed by an uppercase one, and the replacement puts a
    /// space between them: "SomeGameTitle" becomes "Some Game Title", while a run of capitals such
    /// as "ABC" is left as is.
    /// </summary>
    private static readonly Regex CamelCaseRegex = new Regex(@"([a-z])([A-Z])", RegexOptions.Compiled);

    private static string ExpandCamelCase(string input)
    {
        return CamelCaseRegex.Replace(input, "$1 $2");
    }

    internal static List<CollectedGameWithIconPaths<CollectedLink>> ReadInstalledGames(Repository repository)
    {
        var games = new List<CollectedGameWithIconPaths<CollectedLink>>();

        // Find Ubisoft Connect launcher executable for icon extraction fallback
        var launcherPath = GameLauncherHelpers.FindLauncherExecutable(repository, ["Ubisoft Connect", "Ubisoft Game Launcher"]);

        List<string> gameIds;
        try
        {
            using var installedGamesKey = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\WOW6432Node\Ubisoft\Launcher\Installs");
            if (installedGamesKey == null)
            {
                // An empty list here, or from the catch below, leaves the watcher's removal pass
                // with no current paths, so every existing entry that has a path is removed.
                return games;
            }

            gameIds = installedGamesKey.GetSubKeyNames().ToList();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error scanning Ubisoft Installs registry");
            return games;
        }

        try
        {
            using var uninstallKey = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall");
            if (uninstallKey == null)
            {
                return games;
            }

            foreach (var gameId in gameIds)
            {
                try
                {
                    var keyName = $"Uplay Install {gameId}";
                    using var gameKey = uninstallKey.OpenSubKey(keyName);
                    // Ids without a matching Uninstall entry, or with a blank DisplayName there,
                    // are skipped without logging.
                    if (gameKey == null)
                    {
                        continue;
                    }

                    // Get display name from Uninstall key (more reliable than GameLaunch)
                    var displayName = gameKey.GetValue("DisplayName") as string;
                    if (string.IsNullOrWhiteSpace(displayName))
                    {
                        continue;
                    }

                    // Expand camelCase in Ubisoft game names
                    displayName = ExpandCamelCase(displayName);

                    // Get icon from DisplayIcon (will fallback to launcher if needed)
                    var iconPath = gameKey.GetValue("DisplayIcon") as string;

                    // The URI serves as both the fingerprint path and the launch target; for
                    // example, id 123 gives a URI ending in launch/123/0.
                    var launchUri = $"uplay://launch/{gameId}/0";
                    var pathForFingerprinting = launchUri;

                    // Create application
                    var appId = ApplicationId.CreateForShortcut(pathForFingerprinting, string.Empty);
                    var app = new CollectedLink(pathForFingerprinting, launchUri, displayName, appId, null, ApplicationKind.Game, "Ubisoft");

                    // Icon candidates are passed in this order: the game's DisplayIcon (which may
                    // be null), a null slot, then the launcher executable found above.
                    games.Add(new CollectedGameWithIconPaths<CollectedLink>(
                        app,
                        [iconPath, null, launcherPath]));
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Error reading Ubisoft game registry key for ID {GameId}", gameId);
                }
            }
        }
        catch (Exception ex)
        {
            // Games collected before a failure here are still returned.
            Log.Error(ex, "Error scanning Ubisoft uninstall registry entries");
        }

        return games;
    }
}
