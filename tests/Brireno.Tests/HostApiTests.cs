/*
 * Tests host-side application discovery: the in-memory application repository, application ids and
 * their index paths, the binary icon cache, the Epic, Steam, MMC and itch readers, the
 * settings-page mapping, and the deduplication of collected games. Each test in HostApiTests works
 * in its own temporary directory, and WriteFile places input files there. Repository entries are
 * built with Win32, whose id depends on both path and name, so entries that share a path can still
 * differ. The itch test sits in its own class because it changes a process-wide environment
 * variable.
 */
using Brireno.HostAPI;
using Brireno.HostAPI.AppDiscovery;
using Microsoft.Data.Sqlite;
using Xunit;
using ApplicationId = Brireno.HostAPI.AppDiscovery.ApplicationId;

namespace Brireno.Tests;

/// <summary>
/// xUnit creates a new instance for each test method and calls Dispose after it, so every test gets
/// a fresh directory and leaves nothing behind.
/// </summary>
public class HostApiTests : IDisposable
{
    /// <summary>
    /// The directory is created when the instance is constructed, with a random suffix after the
    /// prefix, so parallel test classes never share files.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("brireno-hostapi-").FullName;

    public void Dispose() => Directory.Delete(_dir, recursive: true);

    /// <summary>
    /// The shortcut id is built from path + "|" + name with empty arguments, so "Code Insiders" and
    /// "Code" at the same path get different ids and can both be added to one repository.
    /// </summary>
    private static CollectedWin32 Win32(string name, string path) =>
        new(name, path, ApplicationId.CreateForShortcut(path + "|" + name, ""));

    /// <summary>
    /// Parent directories are created first, so names such as "steamapps/common/Team Fortress
    /// 2/tf.exe" work. The full path is returned for use in assertions.
    /// </summary>
    private string WriteFile(string name, string text)
    {
        var path = Path.Combine(_dir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void Repository_AddsReplacesRemovesAndLooksUpByPathWithMsixFirstThenShortestName()
    {
        var repository = new Repository();
        // Two entries share one path. The lookup below must choose between them by name length:
        // "Code" has 4 characters and "Code Insiders" has 13.
        var code = Win32("Code Insiders", "/apps/code/code.exe");
        var shortCode = Win32("Code", "/apps/code/code.exe");
        // The directory and the executable name together give the same path as the two Win32
        // entries, which lets the MSIX entry compete with them in path lookup.
        var msix = new CollectedMsix(null!, "/apps/code", "code.exe", "Visual Studio Code",
            ApplicationId.CreateForMsix("Vendor.Code_abc", "Vendor.Code_abc!App", 0), null, "Vendor.Code_abc");

        repository.Add(code);
        repository.Add(shortCode);
        // The upper-case query still finds the entry, so path lookup ignores case.
        Assert.True(repository.TryGetByPath("/APPS/code/code.exe", out var found));
        Assert.Same(shortCode, found);

        repository.Add(msix);
        Assert.True(repository.TryGetByPath("/apps/code/code.exe", out found));
        // The MSIX entry wins over both Win32 entries even though its display name is longer.
        Assert.Same(msix, found);

        // The family name is matched ignoring case, and the ids of the removed entries are
        // returned.
        Assert.Equal(new[] { msix.Id }, repository.RemoveByPackageFamilyName("VENDOR.CODE_ABC"));
        Assert.False(repository.TryGetById(msix.Id, out _));
        // Once shortCode is gone, only the longer-named Win32 entry still has this path.
        repository.RemoveById(shortCode.Id);
        Assert.True(repository.TryGetByPath("/apps/code/code.exe", out found));
        Assert.Same(code, found);

        // A record with-expression copies Id unchanged, so Replace finds the existing entry and
        // swaps in the new display name.
        var renamed = code with { DisplayName = "Code Beta" };
        repository.Replace(renamed);
        Assert.True(repository.TryGetById(code.Id, out found));
        Assert.Equal("Code Beta", found.DisplayName);
        // One entry is left: the MSIX entry and shortCode were removed, and Replace did not add a
        // second one.
        Assert.Single(repository.GetSnapshot());
    }

    [Fact]
    public void ApplicationId_RoundTripsThroughIndexPathAndRejectsOtherPaths()
    {
        // Arguments of a single space are used here, so the next assertions can compare them with
        // "".
        var id = ApplicationId.CreateForShortcut(@"C:\Games\Game.exe", " ");

        // The index path is under /Applications/ and converts back to an equal id.
        Assert.StartsWith("/Applications/", id.IndexPath);
        Assert.Equal(id, ApplicationId.CreateFromIndexPath(id.IndexPath));
        // Target case and blank arguments do not change the id.
        Assert.Equal(id, ApplicationId.CreateForShortcut(@"c:\games\game.exe", ""));
        Assert.NotEqual(id, ApplicationId.CreateForShortcut(@"C:\Games\Game.exe", "-safe"));

        // Paths under any other root give null rather than throwing.
        Assert.Null(ApplicationId.CreateFromIndexPath("/Preferences/System/Display"));
        // The suffix after /Applications/ must parse as a GUID, otherwise the result is null.
        Assert.Null(ApplicationId.CreateFromIndexPath("/Applications/not-a-guid"));
        // The throwing variant rejects an empty suffix with ArgumentException.
        Assert.Throws<ArgumentException>(() => ApplicationId.CreateFromIndexPathOrThrow("/Applications/"));
    }

    [Fact]
    public void IconCache_SavesSessionAndLoadedIconsAndIgnoresTruncatedOrOldFiles()
    {
        var path = Path.Combine(_dir, "icons_cache.bin");
        Guid lightAndDark = Guid.NewGuid(), darkOnly = Guid.NewGuid(), later = Guid.NewGuid();

        var first = new IconCache(path);
        // An Icon holds two byte arrays. The first may be null, as the next line shows.
        first.Set(lightAndDark, new IconStorage.Icon([1, 2, 3], [4, 5]));
        first.Set(darkOnly, new IconStorage.Icon(null, [6]));
        // This Save writes the file that the second session loads.
        first.Save();

        // A second session loads the file, adds one icon and saves: the loaded icons stay.
        var second = new IconCache(path);
        // TryLoad returns true for a file written by Save.
        Assert.True(second.TryLoad());
        // The single-argument Icon fills only the first array.
        second.Set(later, new IconStorage.Icon([7]));
        second.Save();

        var third = new IconCache(path);
        Assert.True(third.TryLoad());
        // All three icons are present, so the second Save kept the entries it loaded from the
        // first file.
        Assert.Equal(3, third.Count);
        Assert.True(third.TryGet(lightAndDark, out var data));
        // When the first array is present, TryGet returns it: [1, 2, 3], not [4, 5].
        Assert.Equal(new byte[] { 1, 2, 3 }, data);
        Assert.True(third.TryGet(darkOnly, out data));
        // When the first array is null, TryGet falls back to the second, here [6].
        Assert.Equal(new byte[] { 6 }, data);
        Assert.True(third.TryGet(later, out data));
        Assert.Equal(new byte[] { 7 }, data);

        var bytes = File.ReadAllBytes(path);
        // Keeps only the first half of the file's bytes.
        File.WriteAllBytes(path, bytes[..(bytes.Length / 2)]);
        var truncated = new IconCache(path);
        Assert.False(truncated.TryLoad());
        // A failed load leaves the cache empty rather than partly filled.
        Assert.False(truncated.TryGet(lightAndDark, out _));

        // The full-length bytes are written back with their first four bytes set to zero. TryLoad
        // must still fail, even though nothing is missing.
        BitConverter.GetBytes(0).CopyTo(bytes, 0);
        File.WriteAllBytes(path, bytes);
        Assert.False(new IconCache(path).TryLoad());
    }

    [Fact]
    public void EpicManifestReader_ParsesItemFileIntoLaunchLinkAndRejectsOneWithoutAppName()
    {
        // A raw string literal gives the JSON of an Epic ".item" manifest with the four fields the
        // reader uses.
        var manifest = WriteFile("ABC.item", """
            { "DisplayName": "Fortnite", "AppName": "Fortnite", "InstallLocation": "/games/Fortnite", "LaunchExecutable": "bin/game.exe" }
            """);

        // The second argument is the launcher path, which ends up last in IconPaths.
        var game = EpicManifestReader.ParseManifest(manifest, "/epic/launcher.exe");

        Assert.NotNull(game);
        // The launch URL is built from AppName, not from DisplayName or the install folder.
        const string url = "com.epicgames.launcher://apps/Fortnite?action=launch&silent=true";
        Assert.Equal(url, game.App.TargetPath);
        Assert.Equal("Fortnite", game.App.DisplayName);
        // The id comes from the URL with empty arguments, so it is the same as that of a shortcut
        // to the same URL.
        Assert.Equal(ApplicationId.CreateForShortcut(url, ""), game.App.Id);
        Assert.Equal((ApplicationKind.Game, "Epic"), (game.App.Kind, game.App.Publisher));
        // The icon candidates are the install location combined with LaunchExecutable, then the
        // launcher.
        Assert.Equal(new[] { Path.Combine("/games/Fortnite", "bin/game.exe"), "/epic/launcher.exe" }, game.IconPaths);

        var noAppName = WriteFile("DEF.item", """{ "DisplayName": "Broken" }""");
        // A manifest without AppName gives null, also when no launcher path is passed.
        Assert.Null(EpicManifestReader.ParseManifest(noAppName, null));
    }

    [Fact]
    public void SteamManifestReader_ReadsLibraryFoldersAndAppManifest()
    {
        // The VDF mixes a plain key such as "1" mapped to a path string, a nested block with
        // "path", and an unrelated numeric key that must not be taken as a library.
        var vdf = WriteFile("libraryfolders.vdf", """
            "libraryfolders"
            {
                // older files mix plain entries and other keys
                "TimeNextStatsReport"   "1700000000"
                "1"     "D:\\Old Library"
                "2"
                {
                    "path"      "E:\\SteamLibrary"
                    "apps"      { "440" "123" }
                }
            }
            """);
        // The doubled backslashes in the VDF text are escapes: the paths come back with single
        // backslashes.
        Assert.Equal(new[] { @"D:\Old Library", @"E:\SteamLibrary" }, SteamManifestReader.ReadLibraryManifest(vdf));

        var steamapps = Path.Combine(_dir, "steamapps");
        // The app manifest sits in steamapps, and its installdir names the folder under
        // steamapps/common.
        var acf = WriteFile("steamapps/appmanifest_440.acf", """
            "AppState"
            {
                "appid"     "440"
                "name"      "Team Fortress 2"
                "installdir"    "Team Fortress 2"
            }
            """);
        // The two executables differ in size, 64 bytes against 1, and the test expects the 64-byte
        // one as the game's icon path.
        var gameExe = WriteFile("steamapps/common/Team Fortress 2/tf_win64.exe", new string('x', 64));
        WriteFile("steamapps/common/Team Fortress 2/tf.exe", "x");

        // The steamapps folder passed here is where the reader looks for common/installdir.
        var game = SteamManifestReader.ParseManifest(acf, steamapps, "/steam/steam.exe");

        Assert.NotNull(game);
        Assert.Equal("steam://rungameid/440", game.App.TargetPath);
        Assert.Equal("Team Fortress 2", game.App.DisplayName);
        Assert.Equal((ApplicationKind.Game, "Steam"), (game.App.Kind, game.App.Publisher));
        Assert.Equal(new[] { gameExe, "/steam/steam.exe" }, game.IconPaths);

        var redistributables = WriteFile("steamapps/appmanifest_228980.acf",
            "\"AppState\" { \"appid\" \"228980\" \"name\" \"Steamworks Common Redistributables\" }");
        // This manifest has no installdir and names the shared redistributables, and it must give
        // no game.
        Assert.Null(SteamManifestReader.ParseManifest(redistributables, steamapps, null));
    }

    [Fact]
    public void MmcConsoleCollector_ReadsTheApplicationTitleFromTheStringTable()
    {
        // The ApplicationTitle element points at string ID 2, so the reader has to resolve the
        // reference through the string table. It cannot just take the first string.
        var console = WriteFile("devmgmt.msc", """
            <?xml version="1.0"?>
            <MMC_ConsoleFile ConsoleVersion="3.0" ProgramMode="UserSDI">
              <VisualAttributes><String Name="ApplicationTitle" ID="2"/></VisualAttributes>
              <StringTables><StringTable><Strings>
                <String ID="1" Refs="1">Favorites</String>
                <String ID="2" Refs="1">Device Manager</String>
              </Strings></StringTable></StringTables>
            </MMC_ConsoleFile>
            """);

        Assert.Equal("Device Manager", MmcConsoleCollector.ReadTitle(console));
    }

    [Fact]
    public void SystemPreferencesDiscovery_MapsIndexPathToSettingsPage()
    {
        var discovery = new SystemPreferencesDiscovery();

        // A known index path maps to its ms-settings URI.
        Assert.Equal("ms-settings:display", discovery.GetPathFromIndex("/Preferences/System/Display"));
        // An unknown page under a valid prefix gives null.
        Assert.Null(discovery.GetPathFromIndex("/Preferences/System/No such page"));
        // The index path of another kind of id also gives null.
        Assert.Null(discovery.GetPathFromIndex(ApplicationId.CreateForMmcConsole("x.msc").IndexPath));
    }

    [Fact]
    public void DeduplicateCollected_SplitsKnownAppsByIdOrNameFromNewOnes()
    {
        var repository = new Repository();
        var portal = Win32("Portal", "/games/portal/portal.exe");
        // The repository holds one known app, which both of the first two candidates below should
        // match.
        repository.Add(portal);

        // The with-expression keeps portal's Id, so this candidate matches by id despite its new
        // name.
        var sameId = portal with { DisplayName = "Portal (GOG)" };
        // This candidate has a different path and therefore a different id. It matches only
        // because "PORTAL" equals "Portal" when case is ignored.
        var sameName = Win32("PORTAL", "/gog/portal/portal.exe");
        var fresh = Win32("Braid", "/gog/braid/braid.exe");
        // Its path differs from fresh's only in case, and it is expected in neither result list.
        var freshAgain = Win32("Braid copy", "/GOG/braid/braid.exe");

        var (known, notYet) = GameLauncherHelpers.DeduplicateCollected(new List<CollectedWin32> { sameId, sameName, fresh, freshAgain }, repository, "GOG");

        // known holds the repository's own entry once per match, not the collected copies.
        Assert.Equal(new CollectedApplication[] { portal, portal }, known);
        Assert.Equal(new[] { fresh }, notYet);
    }
}

/// <summary>
/// The itch reader finds butler.db under the user's config folder, which on Linux follows
/// XDG_CONFIG_HOME: changed for this test only, so it runs apart from the others.
/// </summary>
[CollectionDefinition(nameof(ItchDatabaseCollection), DisableParallelization = true)]
public class ItchDatabaseCollection;

/// <summary>
/// Joins the collection whose definition turns off parallel runs, so no other test sees the changed
/// XDG_CONFIG_HOME.
/// </summary>
[Collection(nameof(ItchDatabaseCollection))]
public class ItchDatabaseReaderTests
{
    [Fact]
    public void ReadInstalledGames_ReadsCavesWithExistingExecutables()
    {
        var configHome = Directory.CreateTempSubdirectory("brireno-itch-").FullName;
        // The old value is restored in finally. If it was unset, passing null removes the variable
        // again.
        var previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        try
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
            // The reader is expected to find the database at itch/db/butler.db under the config
            // home.
            var dbPath = Path.Combine(configHome, "itch", "db", "butler.db");
            Directory.CreateDirectory(Path.GetDirectoryName(dbPath)!);
            var installed = Path.Combine(configHome, "apps", "celeste");
            Directory.CreateDirectory(installed);
            // Only Celeste.exe exists on disk, so only the first game's candidate can be found.
            File.WriteAllText(Path.Combine(installed, "Celeste.exe"), "x");

            // The using block closes the connection before the reader opens the same file.
            using (var connection = new SqliteConnection($"Data Source={dbPath}"))
            {
                connection.Open();
                using var create = connection.CreateCommand();
                // A minimal schema: games with a title, and caves linking to a game with a JSON
                // verdict.
                create.CommandText = "CREATE TABLE games (id INTEGER PRIMARY KEY, title TEXT); CREATE TABLE caves (id TEXT, game_id INTEGER, verdict TEXT);";
                create.ExecuteNonQuery();

                // Adds one game and one cave with id "cave-N" whose verdict is the given JSON
                // text.
                void AddGame(long id, string title, string verdict)
                {
                    using var insert = connection.CreateCommand();
                    insert.CommandText = "INSERT INTO games (id, title) VALUES ($id, $title); INSERT INTO caves (id, game_id, verdict) VALUES ($cave, $id, $verdict);";
                    insert.Parameters.AddWithValue("$id", id);
                    insert.Parameters.AddWithValue("$title", title);
                    insert.Parameters.AddWithValue("$cave", $"cave-{id}");
                    insert.Parameters.AddWithValue("$verdict", verdict);
                    insert.ExecuteNonQuery();
                }

                // The verdict's basePath and candidate path together point at the real
                // Celeste.exe.
                AddGame(1, "Celeste", $$"""{"basePath": "{{installed}}", "candidates": [{"path": "Celeste.exe"}]}""");
                // The candidate file does not exist, so this game must be skipped.
                AddGame(2, "Uninstalled", $$"""{"basePath": "{{installed}}", "candidates": [{"path": "Gone.exe"}]}""");
                // No candidates at all, so this game must be skipped as well.
                AddGame(3, "No candidates", $$"""{"basePath": "{{installed}}", "candidates": []}""");
            }

            var games = ItchDatabaseReader.ReadInstalledGames(new Repository());

            var game = Assert.Single(games);
            Assert.Equal("Celeste", game.App.DisplayName);
            // The executable path is basePath combined with the candidate's relative path.
            Assert.Equal(Path.Combine(installed, "Celeste.exe"), game.App.ExecutablePath);
            Assert.Equal((ApplicationKind.Game, "itch"), (game.App.Kind, game.App.Publisher));
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
            // Pooled SQLite connections can keep butler.db open. Clearing them before the delete
            // lets the folder be removed.
            SqliteConnection.ClearAllPools();
            Directory.Delete(configHome, recursive: true);
        }
    }
}
