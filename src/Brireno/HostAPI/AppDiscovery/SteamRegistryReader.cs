using System.IO;
using Microsoft.Win32;
using Serilog;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Reads the installed Steam games that Steam records in the registry (HKCU\Software\Valve\Steam\Apps\{appid}
/// with Installed = 1 and a Name), in the same shape as <see cref="SteamManifestReader"/>, so that
/// games in libraries the manifests miss are still found.
/// </summary>
internal static class SteamRegistryReader
{
    private const string SteamKeyPath = @"Software\Valve\Steam";

    internal static List<CollectedGameWithIconPaths<CollectedLink>> ReadInstalledGames(Repository repository)
    {
        var games = new List<CollectedGameWithIconPaths<CollectedLink>>();

        try
        {
            using var steamKey = Registry.CurrentUser.OpenSubKey(SteamKeyPath);
            if (steamKey is null)
                return games;

            // The launcher gives the fallback icon: the repository's Steam app, else the path
            // Steam records for itself.
            var launcherExecutablePath = GameLauncherHelpers.FindLauncherExecutable(repository, ["Steam"]);
            if (launcherExecutablePath is null && steamKey.GetValue("SteamExe") is string steamExe && File.Exists(steamExe))
                launcherExecutablePath = Path.GetFullPath(steamExe);

            using var appsKey = steamKey.OpenSubKey("Apps");
            if (appsKey is null)
                return games;

            foreach (var appId in appsKey.GetSubKeyNames())
            {
                if (appId == SteamManifestReader.RedistributablesAppId)
                    continue;

                try
                {
                    using var appKey = appsKey.OpenSubKey(appId);
                    if (appKey is null || appKey.GetValue("Installed") is not int installed || installed != 1)
                        continue;

                    if (appKey.GetValue("Name") is not string name || string.IsNullOrWhiteSpace(name))
                        continue;

                    var url = $"steam://rungameid/{appId}";
                    var applicationId = ApplicationId.CreateForShortcut(url, string.Empty);
                    var link = new CollectedLink(url, url, name, applicationId, null, ApplicationKind.Game, "Steam");
                    games.Add(new CollectedGameWithIconPaths<CollectedLink>(link, [launcherExecutablePath]));
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Error reading Steam app registry key {AppId}", appId);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error reading Steam registry");
        }

        return games;
    }
}
