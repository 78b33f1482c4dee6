/*
 * Finds EA games by scanning each immediate subfolder of the EA Games folder under Program Files.
 * It picks one executable per folder and names the game after the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

internal static class EADirectoryReader
{
    /// <summary>
    /// This is a fixed path; when it does not exist, the reader returns an empty list.
    /// </summary>
    private static readonly string EAGamesInstallPath = @"C:\Program Files\EA Games";

    internal static List<CollectedGameWithIconPaths<CollectedWin32>> ReadInstalledGames(Repository repository)
    {
        var games = new List<CollectedGameWithIconPaths<CollectedWin32>>();
        if (!Directory.Exists(EAGamesInstallPath))
        {
            return games;
        }

        var launcherExe = GameLauncherHelpers.FindLauncherExecutable(repository, "EA App", "EA Desktop");

        string[] gameDirectories;
        try
        {
            gameDirectories = Directory.GetDirectories(EAGamesInstallPath);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error accessing EA Games directory");
            return games;
        }

        foreach (var gameDirectory in gameDirectories)
        {
            try
            {
                var displayName = Path.GetFileName(gameDirectory);

                // Searches the whole folder tree and drops executables that the shared helper
                // ignores; a folder with none left is skipped.
                var exeFiles = Directory.GetFiles(gameDirectory, "*.exe", SearchOption.AllDirectories)
                    .Where(exe => !GameLauncherHelpers.IsIgnoredExecutable(exe))
                    .Where(File.Exists)
                    .ToList();

                if (exeFiles.Count == 0)
                {
                    continue;
                }

                // Top-level executables win over ones in subfolders, by exact path comparison, and
                // then the largest file wins; a size that cannot be read counts as 0. Example:
                // game.exe at 50 MB in the game folder beats bin\big.exe at 200 MB.
                var mainExe = exeFiles
                    .OrderBy(exe => Path.GetDirectoryName(exe) != gameDirectory ? 1 : 0)
                    .ThenByDescending(exe =>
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
                    .First();

                var id = ApplicationId.CreateForShortcut(mainExe, string.Empty);
                var app = new CollectedWin32(displayName, mainExe, id, ApplicationKind.Game, "EA");
                // The icon paths are the game executable first, then the EA launcher.
                games.Add(new CollectedGameWithIconPaths<CollectedWin32>(app, [mainExe, launcherExe]));
            }
            catch (Exception ex)
            {
                // A failing folder is logged and skipped, and the remaining folders are still
                // scanned.
                Log.Debug(ex, "Error scanning EA game directory {Directory}", gameDirectory);
            }
        }

        return games;
    }
}
