/*
 * Defines six named identifiers for web view windows, numbered from zero.
 */
namespace Brireno;

public enum WebViewWindowIdentifier
{
    Main,
    Ai,
    Settings,
    Playground,
    Welcome,
    Hud
}
