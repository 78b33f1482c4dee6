using System.Diagnostics;
using System.Net.WebSockets;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Xunit;

namespace Brireno.Tests;

/// <summary>
/// The legacy backend's log framing (NodeBackendLogBuffer) and the database key NodeBackend hands to
/// either backend (ObtainDatabaseEncryptionKey).
/// </summary>
public class BackendTests
{
    private const string Start = "\u001eLOG:";
    private const string End = "ENDLOG\u001e";

    private sealed class Sink : ILogEventSink
    {
        public readonly List<LogEvent> Events = [];
        public void Emit(LogEvent logEvent) => Events.Add(logEvent);
    }

    private static (NodeBackendLogBuffer Buffer, Serilog.ILogger Log, List<LogEvent> Events) MakeBuffer()
    {
        var sink = new Sink();
        var log = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.Sink(sink).CreateLogger();
        return (new NodeBackendLogBuffer(), log, sink.Events);
    }

    [Fact]
    public void OneFramedLine_IsLoggedAtItsSeverity()
    {
        var (buffer, log, events) = MakeBuffer();

        buffer.ProcessStdOutLine($"{Start}warning|disk almost full{End}", log);

        var e = Assert.Single(events);
        Assert.Equal(LogEventLevel.Warning, e.Level);
        Assert.Equal("disk almost full", e.RenderMessage());
    }

    [Fact]
    public void SeveralLines_AreOneRecord()
    {
        var (buffer, log, events) = MakeBuffer();

        buffer.ProcessStdOutLine($"{Start}info|first part", log);
        buffer.ProcessStdOutLine("second part", log);
        buffer.ProcessStdOutLine($"third part{End}", log);

        var e = Assert.Single(events);
        Assert.Equal(LogEventLevel.Information, e.Level);
        Assert.Equal(new[] { "first part", "second part", "third part" }, e.RenderMessage().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void UnterminatedRecord_IsLoggedOnFlushOrWhenTheNextStarts()
    {
        var (buffer, log, events) = MakeBuffer();

        buffer.ProcessStdOutLine($"{Start}error|crashed while", log);
        buffer.ProcessStdOutLine("indexing", log);
        buffer.ProcessStdOutLine($"{Start}info|restarted{End}", log);
        buffer.ProcessStdOutLine($"{Start}debug|cut short", log);
        Assert.Equal(2, events.Count);
        buffer.FlushAllBuffers(log);

        Assert.Equal(new[] { LogEventLevel.Error, LogEventLevel.Information, LogEventLevel.Debug }, events.Select(e => e.Level));
        Assert.Contains("indexing", events[0].RenderMessage());
        Assert.Contains("cut short", events[2].RenderMessage());
    }

    [Fact]
    public void StdErr_IsAlwaysError_AndPlainStdOutIsDebug()
    {
        var (buffer, log, events) = MakeBuffer();

        buffer.ProcessStdErrLine($"{Start}info|from stderr{End}", log);
        buffer.ProcessStdErrLine("plain stderr", log);
        buffer.ProcessStdOutLine("plain stdout", log);

        Assert.Equal(new[] { LogEventLevel.Error, LogEventLevel.Error, LogEventLevel.Debug }, events.Select(e => e.Level));
        Assert.Equal("from stderr", events[0].RenderMessage());
    }

    private sealed class Creds(bool accepts) : ICredentialStore
    {
        public readonly Dictionary<string, string> Stored = [];
        public string? Get(string targetName) => Stored.GetValueOrDefault(targetName);
        public bool Set(string targetName, string value)
        {
            if (accepts) Stored[targetName] = value;
            return accepts;
        }
        public bool Remove(string targetName) => Stored.Remove(targetName);
    }

    private sealed class AppData(Creds creds) : IAppDataStorage
    {
        public readonly Dictionary<string, object> Stored = [];
        public ICredentialStore Creds => creds;
        public void Remove(string key) => Stored.Remove(key);
        public T? Get<T>(string key) where T : class, IVersioned => Stored.GetValueOrDefault(key) as T;
        public void Set<T>(string key, T value) where T : class, IVersioned => Stored[key] = value;
        public void Clear() => Stored.Clear();
    }

    private static AppData WithLegacyKey(Creds creds, string key)
    {
        var appData = new AppData(creds);
        appData.Set(NodeBackend.LegacyDatabaseEncryptionKeyData.DataKey, new NodeBackend.LegacyDatabaseEncryptionKeyData(key));
        return appData;
    }

    [Fact]
    public void LegacyKey_IsMovedToTheCredentialStore()
    {
        var creds = new Creds(accepts: true);
        var appData = WithLegacyKey(creds, "legacy-key");

        Assert.Equal("legacy-key", NodeBackend.ObtainDatabaseEncryptionKey(appData));
        Assert.Equal("legacy-key", creds.Stored["BackendDBKey"]);
        Assert.Empty(appData.Stored);
    }

    [Fact]
    public void StoredKey_IsKept_AndANewOneIsMadeOnlyWhenThereIsNone()
    {
        var creds = new Creds(accepts: true);
        creds.Stored["BackendDBKey"] = "stored-key";
        Assert.Equal("stored-key", NodeBackend.ObtainDatabaseEncryptionKey(new AppData(creds)));

        var fresh = new Creds(accepts: true);
        var key = NodeBackend.ObtainDatabaseEncryptionKey(new AppData(fresh));
        Assert.Matches("^[a-zA-Z0-9]{64}$", key);
        Assert.Equal(key, fresh.Stored["BackendDBKey"]);
    }

    [Fact]
    public void StoreRefusing_KeepsTheLegacyKey_OrGivesNoKey()
    {
        var appData = WithLegacyKey(new Creds(accepts: false), "legacy-key");
        Assert.Equal("legacy-key", NodeBackend.ObtainDatabaseEncryptionKey(appData));
        Assert.Single(appData.Stored);

        Assert.Equal("", NodeBackend.ObtainDatabaseEncryptionKey(new AppData(new Creds(accepts: false))));
    }
}

/// <summary>
/// WebSocketBackendSupervisor with a stand-in process: it connects once the port file is written and
/// relaunches the backend when its process exits.
/// </summary>
public class SupervisorTests
{
    private sealed class FakeBackend(string dir) : IWebSocketBackend
    {
        public readonly List<Process> Launched = [];
        public readonly List<WebSocket> Servers = [];

        WebSocketBackendSupervisorConfig IWebSocketBackend.Config => new()
        {
            ContextName = "backend",
            BackendProcessNameToKill = "sleep",
            PortFilePath = Path.Combine(dir, "backend.port"),
            PidFilePath = Path.Combine(dir, "backend.pid"),
        };

        IWebSocketBackendLogBuffer IWebSocketBackend.LogBuffer { get; } = new NodeBackendLogBuffer();

        Process IWebSocketBackend.Launch()
        {
            var process = Process.Start(new ProcessStartInfo("sleep", "30") { RedirectStandardOutput = true, RedirectStandardError = true })!;
            Launched.Add(process);
            // The real backend writes the port once it listens; any number does here.
            File.WriteAllText(Path.Combine(dir, "backend.port"), $"{4000 + Launched.Count}");
            return process;
        }

        async Task<ClientWebSocket> IWebSocketBackend.Connect(int port)
        {
            var (client, server) = await BridgeTests.Open();
            Servers.Add(server);
            return client;
        }
    }

    [Fact]
    public async Task BackendThatExits_IsRelaunchedAndReconnected()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        var backend = new FakeBackend(dir);
        var launches = new List<IBackendLaunchedEventArgs>();
        var relaunched = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        var supervisor = new WebSocketBackendSupervisor(backend);
        supervisor.Launched += (_, e) => { lock (launches) launches.Add(e); if (e.IsRelaunchAfterFailure) relaunched.TrySetResult(); };
        var firstBridge = await supervisor.Bridge.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal(4001, await supervisor.Port);
        Assert.Equal($"{backend.Launched[0].Id}", File.ReadAllText(Path.Combine(dir, "backend.pid")));

        backend.Launched[0].Kill();
        await relaunched.Task.WaitAsync(TimeSpan.FromSeconds(30));

        Assert.Equal(4002, await supervisor.Port);
        Assert.NotSame(firstBridge, await supervisor.Bridge);
        Assert.All(launches, e => Assert.True(e.IsLegacyBackend));
        await supervisor.KillGracefullyIfPossible();
        Assert.True(backend.Launched[1].WaitForExit(5000));
    }
}
