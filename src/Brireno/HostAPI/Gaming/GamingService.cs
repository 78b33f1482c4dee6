/*
 * Decides whether a discovered application counts as a game by running checks in order and
 * returning true on the first that matches. The checks are the application's kind, the per-user
 * GameConfigStore registry children, per-user DirectX and AppCompat registry values keyed by its
 * executable path, launcher folder names inside that path, and finally its display name against
 * two fixed name sets. The registry is read afresh on every call and nothing is cached. A missing
 * key or an exception during a registry scan counts as no match.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Brireno.HostAPI.AppDiscovery;

namespace Brireno.HostAPI.Gaming;

internal class GamingService
{
    /// <summary>
    /// Only whole display names match, ignoring case, in the last check, so "Steam Client" does not
    /// match "steam".
    /// </summary>
    private static readonly HashSet<string> GamingLaunchers = new(StringComparer.OrdinalIgnoreCase)
    {
        "steam",
        "epic games launcher",
        "gog galaxy",
        "battle.net",
        "ubisoft connect",
        "ea",
        "itch",
        "xbox",
        "nvidia geforce now"
    };

    /// <summary>
    /// Also whole-name matches: "Diablo IV" matches, but "Diablo IV Launcher" does not.
    /// </summary>
    private static readonly HashSet<string> BattleNetGames = new(StringComparer.OrdinalIgnoreCase)
    {
        "call of duty",
        "call of duty black ops 4",
        "call of duty black ops cold war",
        "call of duty modern warfare",
        "call of duty modern warfare 2",
        "call of duty modern warfare iii",
        "call of duty vanguard",
        "call of duty warzone",
        "diablo",
        "diablo ii",
        "diablo ii resurrected",
        "diablo iii",
        "diablo iv",
        "diablo immortal",
        "hearthstone",
        "heroes of the storm",
        "overwatch",
        "overwatch 2",
        "starcraft",
        "starcraft ii",
        "starcraft remastered",
        "warcraft",
        "warcraft i remastered",
        "warcraft ii remastered",
        "warcraft iii reforged",
        "warcraft rumble",
        "world of warcraft",
        "world of warcraft classic",
        "wow"
    };

    /// <summary>
    /// Opens the GameConfigStore children key once and scans every child subkey. Packaged apps
    /// match when a UtmItemId contains their AppUserModelId; other apps match by executable file
    /// name against MatchedExeFullPath.
    /// </summary>
    private static bool IsInGameConfigStore(CollectedApplication application)
    {
        using RegistryKey? baseKey = Registry.CurrentUser.OpenSubKey(@"System\GameConfigStore\Children");
        if (baseKey == null) return false;

        if (application is CollectedMsix msix)
        {
            // Containment rather than equality, so a UtmItemId that embeds this id among other
            // text still matches.
            string appUserModelId = msix.App.AppUserModelId;

            try
            {
                foreach (string subKeyName in baseKey.GetSubKeyNames())
                {
                    using RegistryKey? subKey = baseKey.OpenSubKey(subKeyName);
                    if (subKey == null) continue;

                    // The type pattern skips subkeys where the value is absent or not a string,
                    // such as a DWORD.
                    if (subKey.GetValue("UtmItemId") is not string utmItemId) continue;
                    if (string.IsNullOrWhiteSpace(utmItemId)) continue;

                    if (utmItemId.Contains(appUserModelId, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            catch
            {
                // ignore
            }
        }
        else
        {
            // Without a path, a non-packaged app has no file name to compare.
            if (string.IsNullOrWhiteSpace(application.AbsoluteExecutablePath)) return false;

            // only match .exe files to avoid matching things like C:\Windows\System32\taskmgr.exe (with argument /9)
            if (!application.AbsoluteExecutablePath.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
                return false;

            // Only file names are compared, so C:\A\Game.exe matches a stored D:\B\game.exe.
            string fileName = Path.GetFileName(application.AbsoluteExecutablePath);

            // Don't accidentally match task manager since its setting's icon is a picture of a gamepad
            if (fileName.Equals("taskmgr.exe", StringComparison.OrdinalIgnoreCase)) return false;

            try
            {
                foreach (string subKeyName in baseKey.GetSubKeyNames())
                {
                    using RegistryKey? subKey = baseKey.OpenSubKey(subKeyName);
                    if (subKey == null) continue;

                    if (subKey.GetValue("MatchedExeFullPath") is not string matchedExeFullPath) continue;
                    if (string.IsNullOrWhiteSpace(matchedExeFullPath)) continue;

                    string matchedFileName = Path.GetFileName(matchedExeFullPath);

                    if (fileName.Equals(matchedFileName, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            catch
            {
                // ignore
            }
        }

        return false;
    }

    /// <summary>
    /// Checks if an executable has DirectX GPU preference with AutoHDREnable set (DirectX HDR enabled)
    /// </summary>
    private static bool HasDirectXGpuPreference(string? executablePath)
    {
        if (string.IsNullOrWhiteSpace(executablePath))
            return false;

        try
        {
            using RegistryKey? dxKey = Registry.CurrentUser.OpenSubKey(
                @"Software\Microsoft\DirectX\UserGpuPreferences");

            if (dxKey == null)
                return false;

            // Value names here are full executable paths. The whole path must equal one, ignoring
            // case, and its string data must contain AutoHDREnable anywhere.
            foreach (string valueName in dxKey.GetValueNames())
            {
                if (valueName.Equals(executablePath, StringComparison.OrdinalIgnoreCase))
                {
                    // A non-string or blank value under a matching name is skipped, and the loop
                    // ends in false if nothing else matches.
                    if (dxKey.GetValue(valueName) is not string settings ||
                        string.IsNullOrWhiteSpace(settings)) continue;

                    if (settings.Contains("AutoHDREnable", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Checks if an executable has HIGHDPIAWARE compatibility flag
    /// </summary>
    private static bool HasHighDpiAware(string? executablePath)
    {
        if (string.IsNullOrWhiteSpace(executablePath))
            return false;

        try
        {
            using RegistryKey? appCompatKey = Registry.CurrentUser.OpenSubKey(
                @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers");

            if (appCompatKey == null)
                return false;

            // This is the same scan as the DirectX check, but the layer string must contain
            // HIGHDPIAWARE, so "~ HIGHDPIAWARE RUNASADMIN" counts.
            foreach (string valueName in appCompatKey.GetValueNames())
            {
                if (valueName.Equals(executablePath, StringComparison.OrdinalIgnoreCase))
                {
                    if (appCompatKey.GetValue(valueName) is not string settings ||
                        string.IsNullOrWhiteSpace(settings)) continue;

                    if (settings.Contains("HIGHDPIAWARE", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
        }
        catch
        {
        }

        return false;
    }

    internal static bool IsGamingApplication(CollectedApplication application)
    {
        // Any single true check decides the result, so later and costlier registry scans run only
        // when earlier checks fail.
        if (application.Kind == ApplicationKind.Game)
        {
            // Check if it's a game
            return true;
        }

        // also check the registry check in GameConfigStore\Children
        if (IsInGameConfigStore(application))
        {
            return true;
        }

        // Check for gaming indicators in the executable path
        if (string.IsNullOrEmpty(application.AbsoluteExecutablePath))
        {
            // This return also skips the name-set checks, so an app without a path counts as a
            // game only through its kind or GameConfigStore.
            return false;
        }

        string executablePath = application.AbsoluteExecutablePath;
        // The display name is used only by the two name-set checks at the end, which are reached
        // only when no path or registry check matched.
        string displayName = application.DisplayName;

        // Registry-based checks (apps with GPU or compatibility settings configured)
        if (HasDirectXGpuPreference(executablePath))
        {
            return true;
        }
        
        if (HasHighDpiAware(executablePath))
        {
            return true;
        }

        // Check for common gaming launcher paths
        if (executablePath.Contains("\\Steam", StringComparison.OrdinalIgnoreCase) ||
            executablePath.Contains("\\steamapps", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (executablePath.Contains("\\GOG Galaxy", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (executablePath.Contains("\\Ubisoft Game Launcher", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // This is a plain substring test, so any folder starting with itch matches, such as
        // C:\Tools\itchy\tool.exe. Likewise, "\Steam" matches C:\SteamLibrary\x.exe.
        if (executablePath.Contains("\\itch", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (executablePath.Contains("\\EA Games", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (executablePath.Contains("\\Epic Games", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // Check the list of Battle.net games
        if (BattleNetGames.Any(game => displayName.Equals(game, StringComparison.OrdinalIgnoreCase)))
        {
            return true;
        }

        // Check the list of gaming launchers
        if (GamingLaunchers.Any(launcher => displayName.Equals(launcher, StringComparison.OrdinalIgnoreCase)))
        {
            return true;
        }

        // Reached when no check matched, including registry scans that threw and were treated as
        // no match.
        return false;
    }
}
