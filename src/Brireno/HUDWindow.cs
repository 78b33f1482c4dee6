using System.Runtime.InteropServices;
using System.Windows.Interop;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using CsBindgen;

namespace Brireno;

public sealed partial class HUDWindow : WebViewWindow
{
    private readonly WebViewWindow _parentWindow;
    /// <summary>
    /// The HUD is shown and foreground focus restored only once; later calls only move it.
    /// </summary>
    private bool _firstShow = true;

    internal HUDWindow(Parameters parameters, WebViewWindow parentWindow)
        : base(IPC.WebViewIdentifier.Hud, null, null)
    {
        InitializeComponent();
        _parentWindow = parentWindow;

        Width = parameters.Width;
        Height = parameters.Height;

        UpdatePosition(false);
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        // The base OnSourceInitialized is not called here.
        NativeMethods.HideFromTaskbar(new WindowInteropHelper(this).Handle);
    }

    internal override void PositionWindowOnTargetMonitor()
    {
        // Not supported for hud windows as we position them on the parent window's monitor.
    }

    protected override internal void OnTextScaleChanged()
    {
        UpdatePosition(false);
    }

    public void UpdatePosition(bool show = false)
    {
        // Get the monitor that parent window is on
        var parentWindowPointer = new WindowInteropHelper(_parentWindow).EnsureHandle();
        // Nearest-monitor lookup always returns a monitor, even when the parent is off-screen.
        var monitorHandle = PInvoke.MonitorFromWindow((HWND)parentWindowPointer, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST);

        var monitorInfo = new MONITORINFO
        {
            cbSize = (uint)Marshal.SizeOf(typeof(MONITORINFO))
        };

        if (!PInvoke.GetMonitorInfo(monitorHandle, ref monitorInfo))
        {
            Serilog.Log.Error("Failed to get monitor info for HUD positioning: {Error}", Marshal.GetLastPInvokeErrorMessage());
            return;
        }

        // Get the DPI scaling factor
        var dpiScale = NativeMethods.GetCombinedScaleForMonitor(monitorHandle);

        // Convert from physical pixels to WPF coordinates (logical pixels)
        var screenWidth = monitorInfo.rcMonitor.Width / dpiScale;
        var screenHeight = monitorInfo.rcMonitor.Height / dpiScale;
        var screenLeft = monitorInfo.rcMonitor.X / dpiScale;
        var screenTop = monitorInfo.rcMonitor.Y / dpiScale;

        // Position window in center horizontally, near bottom vertically
        Left = screenLeft + ((screenWidth - Width) / 2);
        // Example: a 1080-logical-pixel-tall monitor at Y=0 with a 100-tall HUD gives Top = 1080 -
        // 100 - 150 = 830.
        Top = screenTop + screenHeight - Height - 150; // 150px from bottom

        if (show && _firstShow)
        {
            ShowWindow();
            
            // Showing the HUD takes the foreground, so the window that was active before is
            // reactivated.
            var previousWindow = NativeContext.GetLastForegroundWindow();
            if (previousWindow.HasValue)
                NativeContext.ForceActivateWindow(previousWindow.Value);

            _firstShow = false;
        }
    }

    protected override async Task webViewWindowWebView_CoreWebView2InitializationCompleted(object? sender, Microsoft.Web.WebView2.Core.CoreWebView2InitializationCompletedEventArgs e)
    {
        // Let the base handler do its thing first.
        await base.webViewWindowWebView_CoreWebView2InitializationCompleted(sender, e);

        // We don't have any frontend to await for in the HUD.
        _frontendReadyTcs.SetResult(true);
        // SetResult throws if either source was already completed, so this override must run only
        // once per window.
        _navigationCompletedTcs.SetResult(true);
    }

    protected override Microsoft.Web.WebView2.Wpf.WebView2 _webView => webView;

    internal record Parameters
    {
        public Parameters(Uri uri)
        {
        }

        /// <summary>
        /// Both default to 0, and whatever value they hold is assigned straight to the window size
        /// in the constructor.
        /// </summary>
        public uint Width { get; init; } = 0;
        public uint Height { get; init; } = 0;
    }
}
