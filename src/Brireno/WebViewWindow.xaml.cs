/*
 * Debug settings for a WebView window. The constructor flag switches on most features, and the
 * app-wide WebView debug setting also enables the context menu and dev tools.
 */
namespace Brireno;

/// <summary>
/// Debug options that could be specified when creating or editing WebViewWindow.
/// </summary>
public sealed record WebViewWindowDebugOptions(bool EnableDebugFeatures = false)
{
    public bool EnableDebugFeatures { get; init; } = EnableDebugFeatures;
    public bool EnableHotReload { get; init; } = EnableDebugFeatures;
    public bool EnableContextMenu { get; init; } = EnableDebugFeatures || App.Current.WebViewDebugEnabled;
    public bool EnableDragAndDrop { get; init; } = EnableDebugFeatures;
    public bool EnableBrowserBuiltInHotkeys { get; init; } = EnableDebugFeatures;
    public bool EnableDownloads { get; init; } = EnableDebugFeatures;
    public bool EnableDevTools { get; init; } = EnableDebugFeatures || App.Current.WebViewDebugEnabled;
    public bool EnableReactDevTools { get; init; } = EnableDebugFeatures;
    /// <summary>
    /// This follows only the app-wide setting and ignores the constructor flag.
    /// </summary>
    public bool OpenDevToolsOnStart { get; init; } = App.Current.WebViewDebugEnabled;
    /// <summary>
    /// It stays false unless an initializer sets it.
    /// </summary>
    public bool EnableAllWebViewLogs { get; init; }
}
