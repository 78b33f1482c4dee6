/*
 * A dark-themed WebView2 window whose size follows the monitor it is on. When the handle is
 * created, when the text scale changes and, debounced, after moves, it reads the nearest monitor's
 * bounds and converts them to device-independent units. WelcomeViewModel then picks a size, which
 * is applied in physical pixels at the current top-left corner. Closing stops the timer, clears
 * this window's theme and reapplies the main window's appearance.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Web.WebView2.Wpf;
using Brireno.IPC;
using Brireno.ViewModels;
using Serilog;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.WindowsAndMessaging;
using Wpf.Ui.Appearance;
using Wpf.Ui.Controls;
using CsBindgen;

namespace Brireno;

public partial class WelcomeWebViewWindow : WebViewWindow
{
    /// <summary>
    /// Restarted on every location change, so a resize runs only once moves pause for
    /// ResizeDebounceMilliseconds (50 ms).
    /// </summary>
    private readonly System.Windows.Threading.DispatcherTimer _resizeDebounceTimer;
    private const int ResizeDebounceMilliseconds = 50;

    protected override WebView2 _webView => webView;

    protected override ApplicationTheme? WindowTheme { get; set; } = ApplicationTheme.Dark;

    internal WelcomeWebViewWindow()
        : base(WebViewIdentifier.Welcome)
    {
        DataContext = new WelcomeViewModel();
        
        InitializeComponent();
        
        _resizeDebounceTimer = new System.Windows.Threading.DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds(ResizeDebounceMilliseconds),
        };
        _resizeDebounceTimer.Tick += OnResizeDebounceTick;
    }

    private void OnResizeDebounceTick(object? sender, EventArgs e)
    {
        // Stopped first so one burst of moves yields a single resize.
        _resizeDebounceTimer.Stop();
        ResizeWindowForTargetMonitor();
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        // Runs as soon as the native window exists, before the base handler.
        ResizeWindowForTargetMonitor();
        base.OnSourceInitialized(e);
    }

    protected override void OnLocationChanged(EventArgs e)
    {
        base.OnLocationChanged(e);
        
        _resizeDebounceTimer.Stop();
        _resizeDebounceTimer.Start();
    }

    protected internal override void OnTextScaleChanged()
    {
        ResizeWindowForTargetMonitor();
    }

    internal void ResizeWindowForTargetMonitor()
    {
        // Without a WelcomeViewModel there is no size to compute, so the window is left unchanged.
        if (DataContext is not WelcomeViewModel viewModel)
        {
            return;
        }

        var helper = new WindowInteropHelper(this);
        // EnsureHandle creates the native window if needed, so this also works before the window
        // is shown.
        var windowHandle = new HWND(helper.EnsureHandle());
        var monitor = PInvoke.MonitorFromWindow(windowHandle, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST);

        if (monitor == HMONITOR.Null)
        {
            Log.Error("Failed to get target monitor for Welcome window sizing");
            return;
        }

        // GetMonitorInfo requires cbSize to be set to the structure's size.
        var monitorInfo = new MONITORINFO
        {
            cbSize = (uint)Marshal.SizeOf<MONITORINFO>(),
        };

        if (!PInvoke.GetMonitorInfo(monitor, ref monitorInfo))
        {
            Log.Error("Failed to get monitor info for Welcome window sizing: {Error}", 
                Marshal.GetLastPInvokeErrorMessage());
            return;
        }

        var screenDpiScale = NativeMethods.GetScreenDPIScaleForMonitor(monitor);
        var combinedScale = NativeMethods.GetCombinedScaleForMonitor(monitor);

        // rcMonitor is in physical pixels; dividing by the screen DPI scale gives
        // device-independent units, e.g. 2560 px at scale 1.5 becomes about 1706.7.
        var monitorWidthDips = monitorInfo.rcMonitor.Width / screenDpiScale;
        var monitorHeightDips = monitorInfo.rcMonitor.Height / screenDpiScale;

        viewModel.ResizeForTargetMonitor(monitorWidthDips, monitorHeightDips);

        // The view model's size is multiplied by the combined scale and rounded: a width of 800 at
        // scale 1.25 gives 1000 pixels.
        var targetPixelWidth = (int)Math.Round(viewModel.WindowWidth * combinedScale);
        var targetPixelHeight = (int)Math.Round(viewModel.WindowHeight * combinedScale);

        if (!NativeMethods.GetWindowRect(windowHandle, out var currentRect))
        {
            Log.Error("Failed to get current window rect for Welcome window");
            return;
        }

        // Reuses the current position so only the size changes, and SWP_NOACTIVATE leaves
        // activation where it is.
        PInvoke.SetWindowPos(
            windowHandle,
            HWND.Null,
            currentRect.Location.X,
            currentRect.Location.Y,
            targetPixelWidth,
            targetPixelHeight,
            SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE);
    }

    protected override void OnClosed(EventArgs e)
    {
        // Stopping and unhooking the timer keeps a pending tick from resizing a closed window.
        _resizeDebounceTimer.Stop();
        _resizeDebounceTimer.Tick -= OnResizeDebounceTick;

        Log.Information("WelcomeWebViewWindow.OnClosed, resetting WindowTheme to null");
        WindowTheme = null;

        // With no app or main window there is no appearance to restore, but base.OnClosed still
        // runs.
        if (App.Current is null || App.Current.BrirenoWindow is null)
        {
            base.OnClosed(e);
            return;
        }

        var appearance = App.Current.BrirenoWindow.Appearance;
        // && binds tighter than ||, so the result is dark when the appearance is Auto and the OS
        // is dark, or when the appearance is Dark.
        var isDarkMode = appearance == WebViewWindowAppearance.Auto && App.Current.SystemThemeWatcher.IsDarkMode ||
                         appearance == WebViewWindowAppearance.Dark;

        // Reapplies the appearance to the main window, then the branches below apply the same
        // choice to this window.
        App.Current.BrirenoWindow.UpdateWPFUITheme(isDarkMode);
        Log.Information("WelcomeWebViewWindow.OnClosed, restoring theme: {Theme}", appearance);

        if (appearance == WebViewWindowAppearance.Auto)
        {
            UpdateWPFUITheme(App.Current.SystemThemeWatcher.IsDarkMode);
        }
        else
        {
            UpdateWPFUITheme(appearance == WebViewWindowAppearance.Dark);
        }

        base.OnClosed(e);
    }
}
