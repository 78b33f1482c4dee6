using System.IO;
using System.Text.Json;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// A manifest for an Epic Games Store game, containing metadata and launch information.
/// </summary>
/// <param name="DisplayName">The display name of the game.</param>
/// <param name="AppName">The internal app identifier, used to construct the launch URI.</param>
/// <param name="InstallLocation">The full path to the game's installation directory.</param>
/// <param name="LaunchExecutable">The relative path to the game's executable within the installation directory.</param>
/// <param name="ManifestFilename">The filename of the manifest file, used to detect deletions.</param>
internal record EpicGameManifest(
    string DisplayName,
    string AppName,
    string? InstallLocation,
    string? LaunchExecutable,
    string ManifestFilename
);

/// <summary>
/// Provides functionality to read and parse Epic Games Store manifest files.
/// </summary>
internal static class EpicManifestReader
{
    private static readonly string ManifestsPath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
        "Epic",
        "EpicGamesLauncher",
        "Data",
        "Manifests"
    );

    /// <summary>
    /// The directory containing Epic Games Store manifests.
    /// </summary>
    internal static string ManifestsDirectory => ManifestsPath;

    /// <summary>
    /// Reads and parses an Epic Games manifest file.
    /// </summary>
    /// <param name="manifestPath">The full path to the manifest file.</param>
    /// <returns>An <see cref="EpicGameManifest"/> or null if parsing failed.</returns>
    private static EpicGameManifest? ReadGameManifest(string manifestPath)
    {
        try
        {
            var content = File.ReadAllText(manifestPath);
            // Disposing the document releases its pooled buffers, so no element read from root may
            // be used once this method returns.
            using var jsonDocument = JsonDocument.Parse(content);
            var root = jsonDocument.RootElement;

            // DisplayName and AppName are both required, and a missing, null or whitespace value
            // rejects the whole manifest rather than producing a partial entry.
            if (!root.TryGetProperty("DisplayName", out var displayNameElement))
                return null;

            var displayName = displayNameElement.GetString();
            if (string.IsNullOrWhiteSpace(displayName))
                return null;

            if (!root.TryGetProperty("AppName", out var appNameElement))
                return null;

            // GetString throws when the property is not a JSON string, such as a number, and the
            // catch below turns that into a null result.
            var appName = appNameElement.GetString();
            if (string.IsNullOrWhiteSpace(appName))
                return null;

            string? installLocation = null;
            string? launchExecutable = null;

            // Install location and executable are optional, since they only feed the icon path; a
            // manifest without them still yields a launchable game.
            if (root.TryGetProperty("InstallLocation", out var installLocationElement))
                installLocation = installLocationElement.GetString();

            if (root.TryGetProperty("LaunchExecutable", out var launchExecutableElement))
                launchExecutable = launchExecutableElement.GetString();

            // For a file such as "ABC.item" this keeps "ABC", without the folder or extension.
            var manifestFilename = Path.GetFileNameWithoutExtension(manifestPath);

            return new EpicGameManifest(
                displayName,
                appName,
                installLocation,
                launchExecutable,
                manifestFilename
            );
        }
        catch (Exception ex)
        {
            // Debug level keeps a single bad or half-written manifest from flooding the log,
            // because discovery simply skips it.
            Log.Debug(ex, "Failed to parse Epic manifest file {File}", manifestPath);
            return null;
        }
    }

    /// <summary>
    /// Parses a manifest file and converts it to a CollectedGameWithIconPaths.
    /// </summary>
    /// <param name="manifestPath">The full path to the manifest file.</param>
    /// <param name="launcherExecutablePath">The full path to the Epic Games Launcher executable, if found.</param>
    /// <returns>A <see cref="CollectedGameWithIconPaths{CollectedLink}"/> or null if parsing failed.</returns>
    internal static CollectedGameWithIconPaths<CollectedLink>? ParseManifest(string manifestPath, string? launcherExecutablePath)
    {
        try
        {
            var manifest = ReadGameManifest(manifestPath);
            if (manifest == null)
                return null;

            string? iconPath = null;
            // Both parts must be present, or Path.Combine would turn a lone relative executable or
            // a lone folder into a misleading icon path.
            if (!string.IsNullOrWhiteSpace(manifest.InstallLocation) && !string.IsNullOrWhiteSpace(manifest.LaunchExecutable))
                iconPath = Path.Combine(manifest.InstallLocation, manifest.LaunchExecutable);

            // The launch link is built only from AppName, so two manifests with the same AppName
            // produce the same URL and the same id.
            var url = $"com.epicgames.launcher://apps/{manifest.AppName}?action=launch&silent=true";

            // The id is derived from the URL, which makes it stable across rescans and lets the
            // deletion path match repository entries to current manifests.
            var applicationId = ApplicationId.CreateForShortcut(url, string.Empty);
            var link = new CollectedLink(url, url, manifest.DisplayName, applicationId, null, ApplicationKind.Game, "Epic");

            // The array order sets the order of icon candidates: the game executable first, then
            // the launcher as a fallback; either entry may be null.
            return new CollectedGameWithIconPaths<CollectedLink>(link, [iconPath, launcherExecutablePath]);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error parsing Epic Games manifest {File}", manifestPath);
            return null;
        }
    }

    /// <summary>
    /// Reads the list of installed Epic Games Store games.
    /// </summary>
    internal static List<CollectedGameWithIconPaths<CollectedLink>> ReadInstalledGames(Repository repository)
    {
        var games = new List<CollectedGameWithIconPaths<CollectedLink>>();

        // If the store is not installed, the result is an empty list instead of an exception.
        if (!Directory.Exists(ManifestsPath))
            return games;

        var launcherExecutablePath = GameLauncherHelpers.FindLauncherExecutable(repository, ["Epic Games Launcher"]);

        string[] manifestFiles;
        try
        {
            // Only top-level "*.item" files are read, matching the watcher's filter.
            manifestFiles = Directory.GetFiles(ManifestsPath, "*.item");
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error accessing Epic Games manifests directory");
            return games;
        }

        foreach (var manifestPath in manifestFiles)
        {
            var entry = ParseManifest(manifestPath, launcherExecutablePath);
            if (entry != null)
                games.Add(entry);
        }

        return games;
    }
}
