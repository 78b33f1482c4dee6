/*
 * Appearance choice for web view windows: Auto, or a fixed Light or Dark theme.
 */
namespace Brireno;

using Serilog;
using System.Text.Json;
using Brireno.IPC;
using Microsoft.Web.WebView2.Wpf;
using System.Windows;
using System.Windows.Interop;
using Brireno.IPC.Handlers;
using Brireno.IPC.Handlers.Applications;
using Brireno.HostAPI;
using Brireno.HostAPI.AppDiscovery;
using Wpf.Ui.Appearance;
using Brireno.IPC.Handlers.Clipboard;

internal enum WebViewWindowAppearance {
    /// <summary>
    /// Auto is value zero, so it is the default when nothing is set.
    /// </summary>
    Auto,
    Light,
    Dark,
}
