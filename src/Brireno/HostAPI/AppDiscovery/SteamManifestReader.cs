using System.IO;
using System.Text;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Reads the installed Steam games from the library manifests: libraryfolders.vdf lists the library
/// folders, and each library's steamapps folder holds one appmanifest_{appid}.acf per game. Both
/// files are Valve's KeyValues text: quoted keys followed by a quoted value or a braced block.
/// </summary>
internal static class SteamManifestReader
{
    /// <summary>
    /// Steamworks Common Redistributables: installed with the first game, but not a game.
    /// </summary>
    internal const string RedistributablesAppId = "228980";

    /// <summary>
    /// The games of every library of the Steam install that the repository's Steam app points to;
    /// empty when Steam is not found.
    /// </summary>
    internal static List<CollectedGameWithIconPaths<CollectedLink>> ReadInstalledGames(Repository repository)
    {
        var games = new List<CollectedGameWithIconPaths<CollectedLink>>();

        var launcherExecutablePath = GameLauncherHelpers.FindLauncherExecutable(repository, ["Steam"]);
        var steamDir = Path.GetDirectoryName(launcherExecutablePath);
        if (string.IsNullOrWhiteSpace(steamDir))
            return games;

        // The install folder is always a library, and libraryfolders.vdf usually lists it again.
        var libraryFolders = new List<string> { steamDir };
        var libraryFoldersFile = Path.Combine(steamDir, "steamapps", "libraryfolders.vdf");
        if (File.Exists(libraryFoldersFile))
            libraryFolders.AddRange(ReadLibraryManifest(libraryFoldersFile));

        foreach (var folder in libraryFolders.Distinct(StringComparer.OrdinalIgnoreCase))
        {
            var steamappsFolder = Path.Combine(folder, "steamapps");
            if (!Directory.Exists(steamappsFolder))
                continue;

            string[] manifestFiles;
            try
            {
                manifestFiles = Directory.GetFiles(steamappsFolder, "appmanifest_*.acf");
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error accessing Steam library {Folder}", steamappsFolder);
                continue;
            }

            foreach (var manifestPath in manifestFiles)
            {
                if (ParseManifest(manifestPath, steamappsFolder, launcherExecutablePath) is { } game)
                    games.Add(game);
            }
        }

        return games;
    }

    /// <summary>
    /// The library root folders listed in libraryfolders.vdf, in file order. Both layouts are read:
    /// the current one ("0" { "path" "D:\\SteamLibrary" ... }) and the older one ("1" "D:\\SteamLibrary").
    /// </summary>
    internal static IEnumerable<string> ReadLibraryManifest(string libraryFoldersPath)
    {
        List<string> folders = [];
        try
        {
            var root = Parse(File.ReadAllText(libraryFoldersPath));
            if (root.GetValueOrDefault("libraryfolders") is not Dictionary<string, object> libraries)
                return folders;

            foreach (var (key, value) in libraries)
            {
                // Only the numbered entries are libraries; older files also hold keys like "TimeNextStatsReport".
                if (!int.TryParse(key, out _))
                    continue;

                var path = value switch
                {
                    Dictionary<string, object> library => library.GetValueOrDefault("path") as string,
                    string plainPath => plainPath,
                    _ => null,
                };
                if (!string.IsNullOrWhiteSpace(path))
                    folders.Add(path);
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Failed to read Steam library folders {File}", libraryFoldersPath);
        }
        return folders;
    }

    /// <summary>
    /// Turns one appmanifest_{appid}.acf of the steamapps folder into a game launched through
    /// steam://rungameid/{appid}. Null when the manifest cannot be read, lacks an app id or a name,
    /// or describes the redistributables.
    /// </summary>
    internal static CollectedGameWithIconPaths<CollectedLink>? ParseManifest(string manifestPath, string folderPath, string? launcherExecutablePath)
    {
        try
        {
            var root = Parse(File.ReadAllText(manifestPath));
            if (root.GetValueOrDefault("AppState") is not Dictionary<string, object> appState)
                return null;

            var appId = appState.GetValueOrDefault("appid") as string;
            var name = appState.GetValueOrDefault("name") as string;
            if (string.IsNullOrWhiteSpace(appId) || string.IsNullOrWhiteSpace(name) || appId == RedistributablesAppId)
                return null;

            // Games are installed under steamapps\common\{installdir}; the largest executable there
            // gives the icon, with the launcher as fallback.
            string? gameExecutable = null;
            if (appState.GetValueOrDefault("installdir") is string installDir && !string.IsNullOrWhiteSpace(installDir))
            {
                var installPath = Path.Combine(folderPath, "common", installDir);
                if (Directory.Exists(installPath))
                    gameExecutable = GameLauncherHelpers.FindMainExecutable(installPath);
            }

            // As for Epic, the id comes from the launch link, so the registry reader and the
            // manifests give the same id for one game.
            var url = $"steam://rungameid/{appId}";
            var applicationId = ApplicationId.CreateForShortcut(url, string.Empty);
            var link = new CollectedLink(url, url, name, applicationId, null, ApplicationKind.Game, "Steam");

            return new CollectedGameWithIconPaths<CollectedLink>(link, [gameExecutable, launcherExecutablePath]);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error parsing Steam manifest {File}", manifestPath);
            return null;
        }
    }

    /// <summary>
    /// Parses KeyValues text into nested dictionaries (keys ignore case): a value is either a string
    /// or a dictionary. Escapes \\, \", \n and \t are decoded and // comments skipped.
    /// </summary>
    private static Dictionary<string, object> Parse(string text)
    {
        var position = 0;
        var root = ParseBlock(text, ref position);
        return root;
    }

    private static Dictionary<string, object> ParseBlock(string text, ref int position)
    {
        var block = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        while (NextToken(text, ref position, out var token, out var quoted))
        {
            if (!quoted && token == "}")
                return block;

            if (!NextToken(text, ref position, out var value, out var valueQuoted))
                throw new FormatException($"Key '{token}' has no value");

            // A repeated key keeps its first value.
            if (!valueQuoted && value == "{")
                block.TryAdd(token, ParseBlock(text, ref position));
            else
                block.TryAdd(token, value);
        }
        return block;
    }

    private static bool NextToken(string text, ref int position, out string token, out bool quoted)
    {
        token = string.Empty;
        quoted = false;
        while (position < text.Length)
        {
            var c = text[position];
            if (char.IsWhiteSpace(c))
            {
                position++;
            }
            else if (c == '/' && position + 1 < text.Length && text[position + 1] == '/')
            {
                while (position < text.Length && text[position] != '\n')
                    position++;
            }
            else if (c == '{' || c == '}')
            {
                token = c.ToString();
                position++;
                return true;
            }
            else if (c == '"')
            {
                quoted = true;
                var builder = new StringBuilder();
                position++;
                while (position < text.Length && text[position] != '"')
                {
                    if (text[position] == '\\' && position + 1 < text.Length)
                    {
                        position++;
                        builder.Append(text[position] switch { 'n' => '\n', 't' => '\t', var escaped => escaped });
                    }
                    else
                    {
                        builder.Append(text[position]);
                    }
                    position++;
                }
                position++;
                token = builder.ToString();
                return true;
            }
            else
            {
                // Unquoted tokens run to the next whitespace or brace.
                var start = position;
                while (position < text.Length && !char.IsWhiteSpace(text[position]) && text[position] != '{' && text[position] != '}' && text[position] != '"')
                    position++;
                token = text[start..position];
                return true;
            }
        }
        return false;
    }
}
