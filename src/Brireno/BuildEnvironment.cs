namespace Brireno;

internal enum FlavourConfig
{
    Development = 0,
    Internal = 1,
    Production = 2,
}

/// <summary>
/// Values are fixed when the program is built.
/// </summary>
public static class BuildEnvironment
{
    /// <summary>
    /// URI scheme used for OAuth redirects; it is separate from the deeplink scheme below.
    /// </summary>
    public const string BrirenoOAuthProtocol = "com.brireno";
    public const string BrirenoDeeplinkProtocol = "brireno";

    public const string CommitHash = "162f6ce3493687b1f430e77fe4be8b95b7f3db73";

    /// <summary>
    /// A release build fills in Secrets.SentryWindowsDsn. Until then the value is a placeholder that
    /// SentrySdk.Init rejects with an exception, so Sentry stays off.
    /// </summary>
    public static readonly bool DisableSentry = !Uri.TryCreate(Secrets.SentryWindowsDsn, UriKind.Absolute, out _);
}
