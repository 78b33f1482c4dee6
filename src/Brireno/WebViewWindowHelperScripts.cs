/*
 * Builds JavaScript snippets that set globals on window, replace browser functions or load
 * scripts, for injection into a web view. Most are static readonly strings, computed once when the
 * class is first used, from environment, app and secret values. The methods build a snippet from
 * their arguments on each call. Raw literals marked $$ keep single braces as JavaScript and
 * interpolate with double braces.
 */
using System.Text.Json;

namespace Brireno;

internal static class WebViewWindowHelperScripts
{
    /// <summary>
    /// C# bool.ToString gives "True" or "False", which JavaScript would read as identifiers, so
    /// this writes the lowercase literals instead.
    /// </summary>
    private static string ToJsBool(bool value) => value ? "true" : "false";
    
    internal static string SetWebViewIdentifier(string identifier) =>
        $"""
        
                window.identifier = '{identifier}';
        """;

    /// <summary>
    /// The redaction key is the JSON-serialized Windows user name, so quotes or backslashes in it
    /// still form a valid property name; enabled is the inverse of DisableSentry.
    /// </summary>
    internal static string SetSentryConfiguration(string browserVersion) =>
        $$"""
        
                window.sentry = {
                    dsn: '{{Secrets.SentryWindowsDsn}}',
                    enabled: {{ToJsBool(!BuildEnvironment.DisableSentry)}},
                    distribution: '{{BuildEnvironment.CommitHash}}',
                    userId: '{{App.Current.AnonymousUserId}}',
                    browserVersion: '{{browserVersion}}',
                    redaction: {
                        {{JsonSerializer.Serialize(Environment.UserName)}}: 'username',
                    }
                };
        """;

    /// <summary>
    /// Assigns a property of window.sentry, so SetSentryConfiguration must already have run in the
    /// page, or the assignment throws on undefined.
    /// </summary>
    internal static string SetLoadTracingMetadata(DistributedTracingMetadata metadata) =>
        $$"""
        
                window.sentry.load = {
                    baggage: '{{metadata.Baggage}}',
                    traceId: '{{metadata.TraceId}}',
                };
            
        """;

    /// <summary>
    /// Cancelling dragover and drop stops the page from navigating to or opening a file dropped on
    /// the window.
    /// </summary>
    internal static readonly string DisableDragAndDrop =
        """
        
                document.addEventListener('dragover', (event) => {
                    event.preventDefault();
                }, false);
                document.addEventListener('drop', (event) => {
                    event.preventDefault();
                }, false);
        """;

    internal static readonly string LoggerObjectName = "logger";
    
    /// <summary>
    /// Must match the hostObjects member that OverrideResizeTo calls, resizer.
    /// </summary>
    internal static readonly string ResizerObjectName = "resizer";

    internal static readonly string DisablePrinting =
        """
        
                window.print = function() {};
        """;

    internal static readonly string LoadReactDevTools =
        """
        
                const script = document.createElement('script');
                script.src = 'http://localhost:8097';
                document.head.appendChild(script);
        """;

    /// <summary>
    /// The path is JSON-serialized, as the username is, so that its backslashes form a valid
    /// JavaScript string; a trailing backslash is trimmed.
    /// </summary>
    internal static readonly string SetHomedir =
        $"""
        
                window.homedir = {JsonSerializer.Serialize(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile).TrimEnd('\\'))};
        """;

    internal static readonly string SetAppVersion =
        $"""
        
                window.version = '{App.Version}';
        """;

    internal static readonly string SetReleaseApiToken =
        $"""
        
                window.RELEASE_API_TOKEN = '{Secrets.ReleaseApiToken}';
        """;

    internal static readonly string SetSignatureSecret =
        $"""
         
                 window.signatureSecret = '{Secrets.SignatureSecret}';
         """;
    
    internal static readonly string SetOSVersion =
        $"""
        
                window.osVersion = '{Environment.OSVersion.Version}';
        """;

    internal static readonly string SetOSName =
        $"""
        
                window.osName = '{Utils.Environment.OsName}';
        """;

    internal static readonly string SetOSArch =
        $"""
        
                window.osArch = '{Utils.Environment.OsArch}';
        """;

    internal static readonly string SetIsWindows10 =
        $"""
        
                window.isWindows10 = {Utils.Environment.IsWindows10.ToString().ToLower()};
        """;

    /// <summary>
    /// Optional chaining makes resizeTo do nothing, instead of throwing, when chrome.webview or its
    /// hostObjects is absent.
    /// </summary>
    internal static string OverrideResizeTo = 
        $$"""
        
                window.resizeTo = (w, h) => { window.chrome?.webview?.hostObjects?.resizer.ResizeTo(w, h); };
            
        """;

    /// <summary>
    /// Reads App.Current.Backend once, during type initialization, so the backend must be set
    /// before this class is first used; true only for LegacyBackend.
    /// </summary>
    internal static readonly string SetUseWebSocketForTransport =
        $"""
        
                window.useWebSocketForTransport = {ToJsBool(App.Current.Backend is LegacyBackend)};
            
        """;
}
