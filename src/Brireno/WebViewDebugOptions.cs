/*
 * Static switches for WebView developer features. The readonly group all follow
 * EnableDebugFeatures. Context menu and dev tools can also be enabled at runtime through
 * InternalWebViewDebugMode, which alone controls opening dev tools on start.
 */
using Microsoft.Web.WebView2.Wpf;

namespace Brireno
{
    public static class WebViewDebugOptions
    {
        // change this to `true` temporarily if you need to debug
        // javascript / website behavior in retail app.
        #pragma warning disable CS0414
        public static readonly bool EnableDebugFeatures = false;

        /// <summary>
        /// Static initializers run in declaration order, so these copies must stay below
        /// EnableDebugFeatures.
        /// </summary>
        public static readonly bool EnableHotReload = EnableDebugFeatures;
        
        public static readonly bool EnableDragAndDrop = EnableDebugFeatures;

        public static readonly bool EnableBrowserBuiltInHotkeys = EnableDebugFeatures;

        public static readonly bool EnableDownloads = EnableDebugFeatures;

        public static readonly bool EnableReactDevTools = EnableDebugFeatures;

        public static readonly bool EnableAllWebViewLogs = false;

        public static bool InternalWebViewDebugMode { get; set; }

        public static bool EnableContextMenu => EnableDebugFeatures || InternalWebViewDebugMode;

        public static bool EnableDevTools => EnableDebugFeatures || InternalWebViewDebugMode;

        public static bool OpenDevToolsOnStart => InternalWebViewDebugMode;
    }
}
