/*
 * Static properties holding secret strings that web view scripts and the backend coordinator
 * embed.
 */
namespace Brireno;
internal static class Secrets
{
    public static string SentryWindowsDsn => "<SENTRY_WINDOWS_DSN>";

    public static string ReleaseApiToken => string.Empty;

    public static string PostHogApiKey => "<POSTHOG_API_KEY>";

    public static string SignatureSecret => "<SIGNATURE_SECRET>";
}
