using System.Web;
using Brireno.IPC;
using Brireno.Utils;

namespace Brireno;

/// <summary>
/// Per-window settings for loading a WebView window; From is the single mapping from identifier to
/// options.
/// </summary>
public sealed record WebViewWindowOptions
{
    /// The Url to load into the WebView.
    public Uri RootUri { get; init; } = new(Paths.FrontendMainWindow);

    /// Should we cache the WebView between hides/shows, or instead
    /// make a new WebView each time we re-show this window.
    public bool CachedWebView { get; init; } = false;

    /// Should the window hide when the escape key is pressed.
    public bool HideOnEscape { get; init; } = false;

    /// Return the appropriate options, given the identifier.
    public static WebViewWindowOptions From(WebViewIdentifier identifier, string? query = null, string? aiModeId = null) => identifier switch
    {
        WebViewIdentifier.Main => new WebViewWindowOptions
        {
            CachedWebView = true,
        },

        WebViewIdentifier.Ai => new WebViewWindowOptions
        {
            RootUri = CreateUriWithQuery(Paths.FrontendAiChatWindow, query, aiModeId),
            CachedWebView = false,
            HideOnEscape = true,
        },

        WebViewIdentifier.Settings => new WebViewWindowOptions
        {
            RootUri = CreateUriWithQuery(Paths.FrontendSettingsWindow, query),
            CachedWebView = false,
            HideOnEscape = false,
        },

        WebViewIdentifier.Welcome => new WebViewWindowOptions
        {
            RootUri = new Uri(Paths.FrontendWelcomeWindow),
        },

        WebViewIdentifier.Hud => new WebViewWindowOptions
        {
            RootUri = null,
            CachedWebView = false,
            HideOnEscape = false,
        },

        _ => throw new ArgumentOutOfRangeException(nameof(identifier)),
    };

    /// <summary>
    /// Returns the base path unchanged when query and aiModeId are null or empty. Otherwise it sets
    /// or replaces the "query" and "aiModeId" parameters that are given and keeps the other
    /// parameters. ParseQueryString's ToString URL-encodes them, so "a b" becomes "query=a+b".
    /// </summary>
    private static Uri CreateUriWithQuery(string basePath, string? query, string? aiModeId = null)
    {
        if (string.IsNullOrEmpty(query) && string.IsNullOrEmpty(aiModeId)) return new Uri(basePath);

        var uriBuilder = new UriBuilder(basePath);
        var queryParameters = HttpUtility.ParseQueryString(uriBuilder.Query);
        if (!string.IsNullOrEmpty(query)) queryParameters["query"] = query;
        if (!string.IsNullOrEmpty(aiModeId)) queryParameters["aiModeId"] = aiModeId;
        uriBuilder.Query = queryParameters.ToString();

        return uriBuilder.Uri;
    }
}
