using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Serilog;
using Microsoft.Data.Sqlite;
using System.Text.Json;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// ExecutablePath is always an existing file joined from the verdict's basePath and first candidate
/// path.
/// </summary>
internal record ItchGame(string Title, string ExecutablePath);

internal static class ItchDatabaseReader
{
    /// <summary>
    /// Platform-specific paths where itch.io stores its database
    /// </summary>
    private static readonly string[] DatabasePaths =
    [
        // Windows
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "itch", "db", "butler.db"),
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "itch", "db", "butler.db"),

        // Unix-style config location in the user profile
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "itch", "db", "butler.db"),
    ];

    /// <summary>
    /// Find itch.io database file path
    /// </summary>
    internal static string? FindDatabasePath() =>
        DatabasePaths.FirstOrDefault(File.Exists);

    /// <summary>
    /// Read games from itch.io database using direct SQLite connection
    /// </summary>
    private static List<ItchGame> ReadGamesFromDatabase(string dbPath)
    {
        // The database is opened read-only so the store's own file is never modified.
        var connectionStringBuilder = new SqliteConnectionStringBuilder
        {
            DataSource = dbPath,
            Mode = SqliteOpenMode.ReadOnly,
            Cache = SqliteCacheMode.Shared
        };

        using var connection = new SqliteConnection(connectionStringBuilder.ToString());
        connection.Open();

        var games = new List<ItchGame>();

        try
        {
            // Query games and their installation verdicts
            // The verdict contains JSON with the actual executable path
            using var command = new SqliteCommand(@"
            SELECT g.title, c.verdict
            FROM caves c
            JOIN games g ON c.game_id = g.id
            WHERE g.title IS NOT NULL 
            AND c.verdict IS NOT NULL", connection);

            using var reader = command.ExecuteReader();

            while (reader.Read())
            {
                var title = reader.GetString(0);
                var verdictJson = reader.GetString(1);

                var game = ParseGameFromVerdict(title, verdictJson);
                if (game != null)
                    games.Add(game);
            }
        }
        catch (SqliteException ex)
        {
            // Fallback if schema is different
            Log.Debug(ex, "Itch database query failed");
        }

        return games;
    }

    /// <summary>
    /// Parse game installation info from verdict JSON
    /// </summary>
    private static ItchGame? ParseGameFromVerdict(string title, string verdictJson)
    {
        try
        {
            using var document = JsonDocument.Parse(verdictJson);
            var root = document.RootElement;

            // Verdict contains: { "basePath": "...", "candidates": [{ "path": "..." }] }
            if (!root.TryGetProperty("basePath", out var basePathElement))
                return null;

            var basePath = basePathElement.GetString();
            if (string.IsNullOrWhiteSpace(basePath))
                return null;

            // GetArrayLength throws if "candidates" is not an array; the catch below turns that
            // into null.
            if (!root.TryGetProperty("candidates", out var candidatesElement) ||
                candidatesElement.GetArrayLength() == 0)
                return null;

            // Get the first candidate's path
            var firstCandidate = candidatesElement[0];
            // Only the first candidate is used, even when the verdict lists several executables.
            if (!firstCandidate.TryGetProperty("path", out var executableRelativePath))
                return null;

            var relativePath = executableRelativePath.GetString();
            if (string.IsNullOrWhiteSpace(relativePath))
                return null;

            var fullPath = Path.Combine(basePath, relativePath);

            // Entries whose executable no longer exists on disk are skipped, so stale installs
            // never appear.
            return File.Exists(fullPath) ? new ItchGame(title, fullPath) : null;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error parsing verdict JSON for '{Title}'", title);
            return null;
        }
    }

    /// <summary>
    /// Read installed games and convert them to CollectedGameWithIconPaths
    /// Icons are extracted from executable paths AND itch.io launcher executable
    /// </summary>
    internal static List<CollectedGameWithIconPaths<CollectedWin32>> ReadInstalledGames(Repository repository)
    {
        var result = new List<CollectedGameWithIconPaths<CollectedWin32>>();

        var dbPath = FindDatabasePath();
        // Without any known database file, the result is empty with no log entry.
        if (dbPath == null)
            return result;

        // Find itch.io launcher executable (used to launch games)
        var itchLauncherExecutable = GameLauncherHelpers.FindLauncherExecutable(repository, ["itch", "itch.io"]);

        try
        {
            var games = ReadGamesFromDatabase(dbPath);

            foreach (var game in games)
            {
                try
                {
                    var launchPath = game.ExecutablePath;
                    // The id is derived from the launch path with empty arguments, so two games
                    // sharing an executable path get the same id.
                    var appId = ApplicationId.CreateForShortcut(launchPath, string.Empty);

                    // Create CollectedWin32 with itch.io publisher
                    var payload = new CollectedWin32(
                        DisplayName: game.Title,
                        ExecutablePath: launchPath,
                        Id: appId,
                        Kind: ApplicationKind.Game,
                        Publisher: "itch"
                    );

                    // Icon paths: game executable first, then itch.io launcher
                    // This extracts game icon with itch.io badge overlay
                    string[] iconPaths = [game.ExecutablePath, itchLauncherExecutable];

                    result.Add(new CollectedGameWithIconPaths<CollectedWin32>(payload, iconPaths));
                }
                catch (Exception ex)
                {
                    // A failure on one game is logged and skipped, so the rest of the list is
                    // still returned.
                    Log.Debug(ex, "Error creating itch.io game entry for: {Game}", game.Title);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error reading itch.io database at {Path}", dbPath);
        }

        return result;
    }
}
