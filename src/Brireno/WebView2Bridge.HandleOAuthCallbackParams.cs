/*
 * Defines the parameters for an OAuth callback, carrying the callback url.
 */
using System.Net.Http;
using System.Windows;

namespace Brireno;

public partial class WebView2Bridge
{
    public record struct HandleOAuthCallbackParams(string url);
}
