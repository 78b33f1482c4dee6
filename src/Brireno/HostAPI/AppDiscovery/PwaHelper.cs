/*
 * Helpers for recognising progressive web apps and the browser that hosts them. GetAppId pulls the
 * app id from launch parameters, and GetHost infers the browser from a launcher path.
 * GetHostProcesses lists that browser's process ids, and the title mapping converts between hosts
 * and browser display names. PwaApp pairs an app id with its host.
 */
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Windows.Win32;
using Windows.Win32.Foundation;

namespace Brireno.HostAPI.AppDiscovery;

internal static class PwaHelper
{
    private static readonly Dictionary<PwaHost, string> PwaTitleMapping = new()  {
        { PwaHost.Chrome, "Google Chrome" },
        { PwaHost.Edge,"Microsoft Edge" },
        { PwaHost.Brave, "Brave" },
    };

    /// <summary>
    /// Captures only letters after --app-id=, so --app-id=abcdef --profile=x yields abcdef, while a
    /// value starting with a digit gives an empty string.
    /// </summary>
    private static readonly Regex AppId = new("--app-id=([a-zA-Z]*)");

    internal static string? GetAppId(string? parameters)
    {
        if (parameters == null)
        {
            return null;
        }

        var match = AppId.Match(parameters);
        if (!match.Success)
        {
            return null;
        }

        return match.Groups[1].Value;
    }

    internal static PwaHost GetHost(string targetPath)
    {
        const string bravepath = "BraveSoftware";
        // Brave is matched by its folder name anywhere in the path, before the file name check.
        // Otherwise msedge_proxy.exe gives Edge and chrome_proxy.exe gives Chrome.
        if (targetPath.Contains(bravepath))
        {
            return PwaHost.Brave;
        }

        var name = Path.GetFileNameWithoutExtension(targetPath);
        PwaHost pwaHost = name switch
        {
            "msedge_proxy" => PwaHost.Edge,
            "chrome_proxy" => PwaHost.Chrome,
            _=>PwaHost.Unknown,
        };
        return pwaHost;
    }

    /// <summary>
    /// Returns the ids of all running processes with the browser's process name; Unknown yields an
    /// empty set.
    /// </summary>
    internal static HashSet<uint> GetHostProcesses(PwaHost host) => host switch
    {
        PwaHost.Edge => Process.GetProcessesByName("msedge").Select(p => (uint)p.Id).ToHashSet(),
        PwaHost.Chrome => Process.GetProcessesByName("chrome").Select(p => (uint)p.Id).ToHashSet(),
        PwaHost.Brave => Process.GetProcessesByName("brave").Select(p => (uint)p.Id).ToHashSet(),
        _ => [],
    };


    /// <summary>
    /// Returns null for hosts without a title, such as Unknown.
    /// </summary>
    internal static string GetBrowserTitle(PwaHost pwaHost) => PwaTitleMapping.GetValueOrDefault(pwaHost);

    /// <summary>
    /// Compares a display name exactly against the mapped browser titles.
    /// </summary>
    public static bool IsPwaHost(string app) => PwaTitleMapping.Values.Contains(app);
}

internal class PwaApp
{
    public string? Id { get; private set; }

    public PwaHost Host { get; private set; }

    /// <summary>
    /// Id and Host are set only here; their setters are private.
    /// </summary>
    public PwaApp(string id, PwaHost host)
    {
        Id = id;
        Host = host;
    }
}
