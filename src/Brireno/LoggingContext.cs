/*
 * String constants naming log contexts; HostWindow is PascalCase while the other three values are
 * lowercase.
 */
namespace Brireno;

internal static class LoggingContext
{
    public const string Host = "host";
    public const string HostWindow = "HostWindow";
    public const string Frontend = "frontend";
    public const string Backend = "backend";
}
