using System.Text.Json;
using Serilog;
using Serilog.Events;
using Xunit;

namespace Brireno.Tests;

public class AppTests
{
    static AppTests()
    {
        // DevelopmentLocalAppDataStorage keeps its file under Paths.BrirenoAppData; on Linux that
        // follows XDG_DATA_HOME, which points into a temporary folder here.
        if (Utils.Paths.BrirenoAppData == null)
        {
            // GetFolderPath gives an empty path for a folder that does not exist yet.
            var dataHome = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), $"brireno-tests-{Guid.NewGuid():N}")).FullName;
            System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            Utils.Paths.Initialize();
        }
        Directory.CreateDirectory(Utils.Paths.BrirenoAppData!);
    }

    static readonly Lazy<Serilog.Core.Logger> _logger = new(() =>
        Logging.Initialize(Path.Combine(Path.GetTempPath(), $"brireno-test-logs-{Guid.NewGuid():N}"), LogEventLevel.Verbose, false));

    /// <summary>A later schema of OnboardingCompletedKey, converted from version 1 on read.</summary>
    internal sealed class OnboardingStateV2 : IVersioned
    {
        public bool Done { get; init; }
        public uint ConvertedFrom { get; init; }
        static uint IVersioned.Version => 2;
        static IVersioned IVersioned.ConvertFromVersion(uint version, string json) => new OnboardingStateV2
        {
            Done = JsonDocument.Parse(json).RootElement.GetProperty("isCompleted").GetBoolean(),
            ConvertedFrom = version,
        };
    }

    [Fact]
    public async Task AppData_IsStoredAndReadBackByTheNextStart_AndAnOlderVersionIsConvertedOnRead()
    {
        // Only this test changes stored data: each storage saves its whole map a second after its
        // last change, so a second writer could overwrite this one's save.
        var store = new DevelopmentLocalAppDataStorage();
        store.SetOnboardingCompleted(false);
        Assert.False(store.HasCompletedOnboarding());

        var key = $"AppTests-{Guid.NewGuid():N}";
        store.Set(key, new OnboardingCompletedKey(true));
        Assert.True(store.Get<OnboardingCompletedKey>(key)?.IsCompleted);

        // The file is written about a second after the change; a new storage then reads it back.
        DevelopmentLocalAppDataStorage? next = null;
        OnboardingCompletedKey? reread = null;
        for (var i = 0; i < 50 && reread == null; i++)
        {
            await Task.Delay(200);
            next = new DevelopmentLocalAppDataStorage();
            reread = next.Get<OnboardingCompletedKey>(key);
        }
        Assert.True(reread?.IsCompleted);

        // The entry was stored as version 1; a type at version 2 converts it on read.
        var converted = next!.Get<OnboardingStateV2>(key);
        Assert.NotNull(converted);
        Assert.True(converted.Done);
        Assert.Equal(1u, converted.ConvertedFrom);
    }

    [Fact]
    public void AppData_MissingOrUnreadableEntryReadsAsNull()
    {
        File.WriteAllText(Path.Combine(Utils.Paths.BrirenoAppData, $"development-app-data-{Flavour.Current}.json"),
            """{"AppTests-broken":"{not json","MsStoreJustUpdated":"[1,2]"}""");
        var store = new DevelopmentLocalAppDataStorage();

        Assert.Null(store.Get<OnboardingCompletedKey>("AppTests-broken"));
        Assert.Null(store.Get<OnboardingCompletedKey>($"AppTests-{Guid.NewGuid():N}"));
        // An unreadable update flag counts as not pending.
        Assert.False(store.GetAndClearMsStoreJustUpdated());
    }

    [Fact]
    public void RecentLogs_KeepTheNewestEntries()
    {
        _ = _logger.Value;
        // A Guid, not a string, so that the redaction of string values leaves it alone.
        var marker = Guid.NewGuid();
        for (var i = 0; i < 150; i++)
        {
            Log.ForContext("SourceContext", "host").Information("{Marker} entry {Index}", marker, i);
        }

        var mine = Logging.GetRecentLogs().Where(e => e.message.Contains(marker.ToString())).ToArray();

        Assert.InRange(mine.Length, 1, 100);
        Assert.EndsWith("entry 149", mine[^1].message);
        Assert.DoesNotContain(mine, e => e.message.EndsWith("entry 0"));
        Assert.Equal("host", mine[^1].source);
        Assert.Equal("Information", mine[^1].level);
    }

    [Fact]
    public void Logs_RedactUserAndHostNames()
    {
        _ = _logger.Value;
        var marker = Guid.NewGuid();
        var user = System.Environment.UserName;
        var host = System.Environment.MachineName;
        Log.Information("{Marker} {User} on {Host}", marker, user, host);

        var message = Logging.GetRecentLogs().Last(e => e.message.Contains(marker.ToString())).message;

        if (user.Length > 2) Assert.Contains("<redacted_username>", message);
        if (host.Length > 2 && !host.Equals(user, StringComparison.OrdinalIgnoreCase)) Assert.Contains("<redacted_hostname>", message);
    }

    [Fact]
    public void CommandLine_FlagsReadByMain()
    {
        var options = new CmdLineOptions(["--force-ws", "--diagnostic-mode", "--silent-restart"]);

        Assert.True(options.ForceWebSockets);
        Assert.True(options.EnableDiagnosticMode);
        Assert.Equal(LogEventLevel.Verbose, options.LogLevel);
        Assert.True(options.WasSilentRestart);
        Assert.Null(options.DeepLink);

        var plain = new CmdLineOptions(["--log-level", "Warning"]);
        Assert.False(plain.ForceWebSockets);
        Assert.Equal(LogEventLevel.Warning, plain.LogLevel);
    }

    [Fact]
    public void CommandLine_BrirenoLinkIsTakenAsDeepLink()
    {
        var options = new CmdLineOptions(["brireno://ai/chat?query=hi"]);
        Assert.Equal("brireno://ai/chat?query=hi", options.DeepLink);

        Assert.NotNull(new CmdLineOptions(["com.brireno://oauth/callback?code=1"]).DeepLink);
        Assert.Null(new CmdLineOptions(["https://example.com/"]).DeepLink);
    }
}
