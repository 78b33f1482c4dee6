/*
 * Reads the GOG games registry key under the 32-bit registry view path, where each subkey
 * describes one installed game. Each game becomes a CollectedWin32 of kind Game from publisher
 * GOG, paired with icon candidate paths: the game executable first, then the GOG Galaxy executable
 * if one is found. A subkey that fails to read is logged and skipped. A failure of the whole scan
 * is logged as an error and returns whatever was collected up to that point.
 */
using Microsoft.Win32;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;

namespace Brireno.HostAPI.AppDiscovery;

internal static class GOGRegistryReader
{
    internal static List<CollectedGameWithIconPaths<CollectedWin32>> ReadInstalledGames(
        Repository repository)
    {
        var results = new List<CollectedGameWithIconPaths<CollectedWin32>>();
        // Looked up once per call, before the loop; it is null when no repository app name
        // contains "GOG Galaxy" or its path does not resolve to an existing file.
        var galaxyExe = GameLauncherHelpers.FindLauncherExecutable(repository, "GOG Galaxy");

        try
        {
            using var gogKey = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\WOW6432Node\GOG.com\Games");

            if (gogKey is null)
            {
                return results;
            }

            foreach (var gameId in gogKey.GetSubKeyNames())
            {
                try
                {
                    using var gameKey = gogKey.OpenSubKey(gameId);
                    if (gameKey is null)
                    {
                        continue;
                    }

                    var gameName = gameKey.GetValue("gameName") as string;
                    var startMenu = gameKey.GetValue("startMenu") as string;
                    var exePath = gameKey.GetValue("exe") as string;
                    gameKey.GetValue("path");

                    // The fallback applies only when startMenu is null; for example, startMenu
                    // null with gameName "Foo" gives "Foo", but startMenu "" stays empty and the
                    // game is skipped by the check below.
                    startMenu ??= gameName ?? string.Empty;
                    var displayName = startMenu;

                    if (string.IsNullOrWhiteSpace(displayName))
                    {
                        continue;
                    }

                    // Registry entries whose executable is missing on disk are skipped, so stale
                    // entries produce no game.
                    if (string.IsNullOrWhiteSpace(exePath) || !File.Exists(exePath))
                    {
                        continue;
                    }

                    // The Id is built from the executable path alone, with an empty second
                    // argument.
                    var appId = ApplicationId.CreateForShortcut(exePath, string.Empty);
                    var collected = new CollectedWin32(
                        DisplayName: displayName,
                        ExecutablePath: exePath,
                        Id: appId,
                        Kind: ApplicationKind.Game,
                        Publisher: "GOG");

                    // Order matters because ExtractIcon takes the first candidate that yields an
                    // icon; a null galaxyExe is skipped there.
                    results.Add(new CollectedGameWithIconPaths<CollectedWin32>(
                        collected,
                        new[] { exePath, galaxyExe }));
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Error reading GOG game registry key {GameId}", gameId);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error scanning GOG registry entries");
        }

        return results;
    }
}
