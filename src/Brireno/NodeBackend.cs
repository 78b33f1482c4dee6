/*
 * Starts the Node.js backend process and connects to it over a local WebSocket. The constructor
 * gathers everything the child needs once: the script location, the anonymous user id, the
 * database encryption key, and a JSON bundle of certificates and secrets. Launch starts node.exe
 * with redirected stdio and an environment built by MakeEnvironment. It then writes that JSON
 * bundle to the child's stdin as one "config:" line. Connect opens a mutual-TLS WebSocket to a
 * port it is given. The static supervisor config and the log buffer are exposed to the supervisor
 * through the IWebSocketBackend interface.
 */
using System.Diagnostics;
using System.Globalization;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Brireno.Utils;
using Serilog;

namespace Brireno;

/// <summary>
/// Backend implementation for the Node.js environment — Brireno's TypeScript extensions
/// execution environment
/// </summary>
internal sealed class NodeBackend : IWebSocketBackend
{
    /// <summary>
    /// Shared by every instance. BackendProcessNameToKill also serves as the executable's base name
    /// in Launch, so "node" resolves to node.exe.
    /// </summary>
    private static readonly WebSocketBackendSupervisorConfig _config = new WebSocketBackendSupervisorConfig
    {
        ContextName = "backend",
        PortFilePath = System.IO.Path.Combine(Paths.NodeSupport, "backend.port"),
        PidFilePath = System.IO.Path.Combine(Paths.NodeSupport, "backend.pid"),
        BackendProcessNameToKill = "node",
    };

    private readonly StartupTracer _startupTracer;
    private readonly string _rootScriptPath;
    private readonly string _workingDirectory;
    /// <summary>
    /// Only Connect reads this field. When it is set, the file is deleted before connecting and the
    /// field is cleared, so the deletion happens at most once for each value assigned.
    /// </summary>
    private string _pathSyncPatchFile;
    /// <summary>
    /// Built once in the constructor and written unchanged to every process Launch starts.
    /// </summary>
    private readonly string _serializedStdinConfig;
    private readonly X509Certificate2 _clientCertificate;
    private readonly X509Certificate2 _caCertificate;
    private readonly string _anonymousUserId;
    private readonly bool _enableDiagnosticMode;
    
    /// <summary>
    /// Parses the framed, possibly multi-line log records the Node process writes to stdout and
    /// stderr.
    /// </summary>
    private readonly NodeBackendLogBuffer _logBuffer = new();

    WebSocketBackendSupervisorConfig IWebSocketBackend.Config => _config;
    IWebSocketBackendLogBuffer IWebSocketBackend.LogBuffer => _logBuffer;

    /// <summary>
    /// ObtainDatabaseEncryptionKey may create or migrate the key in appData's credential store as a
    /// side effect. The secrets are serialized here, so values that change after construction are
    /// not seen by later launches.
    /// </summary>
    public NodeBackend(IAppDataStorage appData,
        InteropCertificates certificates,
        StartupTracer startupTracer,
        bool enableDiagnosticMode = false)
    {
        _rootScriptPath = System.IO.Path.GetFullPath(Paths.NodeRootScript);
        // The script's own directory is used both as the child's working directory and as the
        // place packaged builds look for node.exe. It is null if the path has no parent.
        _workingDirectory = System.IO.Directory.GetParent(_rootScriptPath)?.FullName;
        _anonymousUserId = appData.GetAnonymousUserId();

        _startupTracer = startupTracer;
        _enableDiagnosticMode = enableDiagnosticMode;

        var interopData = certificates.InteropData;
        var databaseEncryptionKey = ObtainDatabaseEncryptionKey(appData);
        var stdinConfig = new StdinConfig(interopData.CertificatesPassword, App.WebViewClientAuthToken, interopData.ServerCertificate, interopData.CaCertificate, databaseEncryptionKey, Secrets.SignatureSecret);

        _clientCertificate = certificates.ClientCertificate;
        _caCertificate = certificates.CACertificate;
        _serializedStdinConfig = JsonSerializer.Serialize(stdinConfig, options: JsonSerializerEx.DefaultOptions);;
    }

    /// <summary>
    /// Builds a locale tag with Unicode "-u-" extension keys: calendar, collation, first weekday,
    /// hour cycle, measurement system and, when known, time zone. The result is passed to the child
    /// as LC_ALL.
    /// </summary>
    internal static string GenerateBcp47LocaleString()
    {
        var culture = CultureInfo.CurrentCulture;
        var language = culture.Name;
        var extensions = new List<string>();

        // Calendars not listed here, for example KoreanCalendar or TaiwanCalendar, fall back to
        // "gregory".
        var calendarId = culture.Calendar switch
        {
            GregorianCalendar => "gregory",
            JapaneseCalendar => "japanese",
            HebrewCalendar => "hebrew",
            HijriCalendar => "islamic",
            UmAlQuraCalendar => "islamic-umalqura",
            ThaiBuddhistCalendar => "buddhist",
            PersianCalendar => "persian",
            _ => "gregory"
        };
        extensions.Add($"ca-{calendarId}");

        extensions.Add("co-standard");

        // Cuts the DayOfWeek enum name to three lowercase letters, so Monday becomes "mon".
        var firstDayOfWeek = culture.DateTimeFormat.FirstDayOfWeek.ToString().Substring(0, 3).ToLowerInvariant();
        extensions.Add($"fw-{firstDayOfWeek}");

        // The check is case-sensitive. "HH:mm" contains "H" and gives h23; "h:mm tt" does not and
        // gives h12.
        var hourCycle = culture.DateTimeFormat.ShortTimePattern.Contains("H") ? "h23" : "h12";
        extensions.Add($"hc-{hourCycle}");

        var measuringSystem = new RegionInfo(culture.Name).IsMetric ? "metric" : "ussystem";
        extensions.Add($"ms-{measuringSystem}");

        // The tz key is added only when a short identifier exists for the current Windows zone id.
        var timezone = TimeZoneData.GetBCP47Short(TimeZoneInfo.Local.Id);
        if (timezone != null)
        {
            extensions.Add($"tz-{timezone}");
        }

        // Example: de-DE with a Gregorian calendar, Monday as first day, "HH:mm" and metric units
        // gives "de-DE-u-ca-gregory-co-standard-fw-mon-hc-h23-ms-metric", with "-tz-..." appended
        // when a zone was found.
        return $"{language}-u-{string.Join("-", extensions)}";
    }

    Process IWebSocketBackend.Launch()
    {
        var script = Utils.Path.QuotedIfNeeded(_rootScriptPath);

        // Packaged builds use the node.exe beside the root script. Unpackaged builds resolve a
        // path relative to the current directory, so starting the app from another directory
        // changes which file is found.
        var nodeFilePath = Msix.IsPackaged
            ? System.IO.Path.Combine(_workingDirectory, $"{_config.BackendProcessNameToKill}.exe")
            // when in debug, look for the executable in the assets folder relative to the build
            : System.IO.Path.Combine(System.IO.Path.GetFullPath("../../../../../../assets/backend"), $"{_config.BackendProcessNameToKill}.exe"); 

        // This is null once StartupTracer.Finish has run, so launches after startup get no
        // SENTRY_STARTUP_* variables.
        var tracingMetadata = _startupTracer?.TracingMetadata;
        // Stdout and stderr are redirected with UTF-8 decoding. Whoever holds the returned Process
        // must keep reading them, or the child can block once a pipe buffer fills.
        var nodeProcessStartInfo = new Process
        {
            StartInfo = new ProcessStartInfo
            {
                FileName = nodeFilePath,
                Arguments = script,
                WorkingDirectory = _workingDirectory,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true,
            }
        };
        
        // EnvironmentVariables starts as a copy of this process's environment. These entries
        // replace any inherited variables with the same names.
        var environment = MakeEnvironment(_anonymousUserId, true, tracingMetadata, _enableDiagnosticMode);
        foreach (var (key, value) in environment)
        {
            nodeProcessStartInfo.StartInfo.EnvironmentVariables[key] = value;
        }

        // The process must be started before StandardInput can be used.
        nodeProcessStartInfo.Start();

        // even though Node reads stdin on startup, it's impossible to guarantee that the data will be read properly since it arrieves on a different thread;
        // batch all certificate data and send it in a single line to avoid partial reads;
        if (!string.IsNullOrEmpty(_serializedStdinConfig))
        {
            // AutoFlush sends the config line at once instead of leaving it in the writer's
            // buffer. The stream is left open afterwards.
            nodeProcessStartInfo.StandardInput.AutoFlush = true;
            nodeProcessStartInfo.StandardInput.WriteLine($"config:{_serializedStdinConfig}");
        }

        return nodeProcessStartInfo;
    }

    /// <summary>
    /// Builds the child's full set of variables: app version, OS details, locale, time zone, app
    /// directories, telemetry switches and keys, and logging filters. Launch always passes true for
    /// useWebSocketForTransport.
    /// </summary>
    internal static Dictionary<string, string> MakeEnvironment(string anonymousUserId, bool useWebSocketForTransport, DistributedTracingMetadata distributedMetadata, bool enableDiagnosticMode = false)
    {
        // When the Windows zone id has no IANA mapping, ianaTimeZone stays null and TZ falls back
        // to the Windows id itself.
        TimeZoneData.WindowsToIana.TryGetValue(TimeZoneInfo.Local.Id, out var ianaTimeZone);

        var environment = new Dictionary<string, string>
        {
            ["BRIRENO_VERSION"] = App.Version,
            ["OS_NAME"] = Utils.Environment.OsName ?? "",
            ["OS_ARCH"] = $"{Utils.Environment.OsArch}",
            ["OS_VERSION"] = $"{System.Environment.OSVersion.Version}",
            ["LC_ALL"] = GenerateBcp47LocaleString(),
            ["TZ"] = ianaTimeZone ?? TimeZoneInfo.Local.Id,
            ["APPLICATION_CACHE_DIR"] = System.IO.Path.Combine(Paths.BrirenoAppData, "caches"),
            ["APPLICATION_SUPPORT_DIR"] = Paths.BrirenoAppData,
            ["APPLICATION_LOGS_DIR"] = Paths.BrirenoLogs,
            ["APPLICATION_PATH"] = Process.GetCurrentProcess().MainModule?.FileName ?? "",
            ["UPDATE_LOG_FILE_PATH"] = Paths.UpdateLogfile,
            ["SENTRY_DSN"] = Secrets.SentryWindowsDsn,
            ["SENTRY_DISTRIBUTION"] = "162f6ce3493687b1f430e77fe4be8b95b7f3db73",
            ["SENTRY_ENABLED"] = BuildEnvironment.DisableSentry ? "false" : "true",
            ["SENTRY_USER_ID"] = anonymousUserId,
            ["USE_WEBSOCKET_FOR_TRANSPORT"] = useWebSocketForTransport ? "true" : "false",
            ["DIAGNOSTICS_MODE_ENABLED"] = enableDiagnosticMode ? "true" : "false",
            ["RUST_LOG"] = MakeRustLog(enableDiagnosticMode),
            ["NODE_ENV"] = "production",
            ["RELEASE_API_TOKEN"] = Secrets.ReleaseApiToken,
            ["POSTHOG_API_KEY"] = Secrets.PostHogApiKey,
            ["USE_MS_STORE_UPDATES"] = MsStore.IsStoreBuild.ToString().ToLower()
        };

        // Forwarded only when the parent process has it set; otherwise the key is left out
        // entirely.
        var releaseApiEnvironment = System.Environment.GetEnvironmentVariable("RELEASE_API_ENVIRONMENT");
        if (releaseApiEnvironment != null)
        {
            environment["RELEASE_API_ENVIRONMENT"] = releaseApiEnvironment;
        }

        // Both values come from the same startup transaction, so the child can attach its own work
        // to that trace.
        if (distributedMetadata != null)
        {
            environment["SENTRY_STARTUP_BAGGAGE"] = distributedMetadata.Baggage;
            environment["SENTRY_STARTUP_TRACE_ID"] = distributedMetadata.TraceId;
        }

        return environment;
    }

    /// <summary>
    /// Returns a comma-separated filter with a default level first and per-target overrides after
    /// it. Normally this is "info,refinery_core=off,tantivy=warn,quickwit_actors=warn"; diagnostic
    /// mode appends ",indexer_core=trace".
    /// </summary>
    private static string MakeRustLog(bool enableDiagnosticMode)
    {
        return string.Join(
            ",",
            new[] { "info", 
                "refinery_core=off",
                "tantivy=warn",
                "quickwit_actors=warn" }.Concat(
            enableDiagnosticMode ? new[] { "indexer_core=trace" } : Array.Empty<string>())
            );
    }

    Task<ClientWebSocket> IWebSocketBackend.Connect(int port)
    {
        if (_pathSyncPatchFile != null)
        {
            Utils.File.Remove(_pathSyncPatchFile);
            _pathSyncPatchFile = null;
        }

        // Mutual TLS: this side presents the client certificate and checks the server against the
        // CA certificate.
        return Utils.WebSocket.ConnectToLocalMTLS(port, _clientCertificate, _caCertificate);
    }

    /// <summary>
    /// The shape in which the database key was stored in app data before it moved to the credential
    /// store. It exists only so ObtainDatabaseEncryptionKey can read and delete it.
    /// </summary>
    [method: JsonConstructor]
    internal class LegacyDatabaseEncryptionKeyData(string encryptionKey) : IVersioned
    {
        internal static readonly string DataKey = "NodeDatabaseEncryptionKey";
        static uint IVersioned.Version => 1;
        public string EncryptionKey { get; set; } = encryptionKey;

        /// <summary>
        /// No custom migration: every stored version goes through the default conversion.
        /// </summary>
        static IVersioned IVersioned.ConvertFromVersion(uint version, string json)
        {
            return IVersioned.DefaultConvertFromVersion(version, json);
        }
    }
    
    /// <summary>
    /// The secrets sent to the child on stdin as the "config:" JSON line. Certificates are raw byte
    /// arrays rather than file paths.
    /// </summary>
    internal readonly struct StdinConfig(
        string certificatesPassword, string clientAuthToken,
        byte[] serverCertificate, byte[] caCertificate,
        string nodeDatabaseEncryptionKey, string aiSignatureSecret)
    {
        public string certsPassword => certificatesPassword;
        public string webViewClientAuthToken => clientAuthToken;
        public string databaseEncryptionKey => nodeDatabaseEncryptionKey;
        public byte[] serverCert => serverCertificate;
        public byte[] caCert => caCertificate;
        public string signatureSecret => aiSignatureSecret;
    }
    
    /// <summary>
    /// Returns the key for the backend database, migrating a legacy key first if one exists. Cases:
    /// a legacy key equal to the stored key is deleted and returned. A differing legacy key
    /// overwrites the stored key and is returned. With no legacy key, the stored key is returned.
    /// With neither, a new key is generated and stored.
    /// </summary>
    internal static string ObtainDatabaseEncryptionKey(IAppDataStorage appData)
    {
        var databaseEncryptionKey = appData.Creds.Get("BackendDBKey");
         
        var legacySecret = appData.Get<LegacyDatabaseEncryptionKeyData>(LegacyDatabaseEncryptionKeyData.DataKey);
        var legacyKey = legacySecret?.EncryptionKey;

        // When both keys exist and differ, the legacy key wins and replaces the credential-store
        // entry.
        if (legacyKey != null)
        {
            // Try to move the key over
            Log.Information("Upgrading backend database encryption method");

            // Double check the key hasn't been corrupted/copied over
            if (databaseEncryptionKey == legacyKey)
            {
                Log.Warning("Detected Legacy Key that is equal to the new Key -> Removing LK");
                appData.Remove(LegacyDatabaseEncryptionKeyData.DataKey);
                return legacyKey;
            }

            // The legacy copy is deleted only after the credential store accepts the key, so a
            // failed write leaves the key recoverable on the next call.
            if (appData.Creds.Set("BackendDBKey", legacyKey))
            {
                appData.Remove(LegacyDatabaseEncryptionKeyData.DataKey);
            }
            else
            {
                // when we fail, just keep the legacy key
                Log.Warning("Failed to store database encryption key -> keeping legacy key");
            }

            // Both branches return the legacy key, so the database keeps being opened with the key
            // it already uses.
            return legacyKey;
        }
    
        if (databaseEncryptionKey != null)
        {
            return databaseEncryptionKey;
        }
        
        // Create a new encryption key
        Log.Information("Generating new database encryption key");
        
        // A new 64-character alphanumeric key.
        databaseEncryptionKey = Utils.Random.String(Utils.Random.SymbolType.AlphaNumeric, 64);
        if (!appData.Creds.Set("BackendDBKey", databaseEncryptionKey))
        {
            Log.Warning("Failed to store database encryption key");
            // The generated key is discarded and the caller receives String.Empty. Nothing is
            // persisted, so the next call generates a different key.
            return String.Empty;
        }

        return databaseEncryptionKey;
    }
}
