/*
 * Shows, hides and positions the launcher's main window, and forwards native global hotkeys and
 * snippet matches to the backend. PositionWindowOnTargetMonitor picks a monitor from the
 * presentation mode and then reads a per-device position cache. That cache is filled with centered
 * positions when the window is shown, and WindowDragFinished replaces a device's entries with the
 * dragged position. Hotkeys registered through NativeContext come back as native ids; the
 * activation id toggles visibility, and the other ids are mapped to action ids and sent over IPC.
 * Matched snippets are resolved over IPC off the UI thread and typed back through NativeContext.
 */
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using H.NotifyIcon;
using H.NotifyIcon.Core;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Brireno.IPC;
using static Brireno.IPC.Client;
using Brireno.Utils;
using Brireno.ViewModels;
using Serilog;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.WindowsAndMessaging;
using CsBindgen;

namespace Brireno;

using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

public sealed partial class MainWebViewWindow : WebViewWindow
{
    /// <summary>
    /// A global, layout-dependent Alt+Space shortcut, in the JSON form that
    /// NativeContext.RegisterHotkeys accepts. It is registered once at construction.
    /// </summary>
    private const string DEFAULT_ACTIVATION_SHORTCUT = "{\"type\":\"LayoutDependent\",\"locality\":\"Global\",\"modifiers\":[\"alt\"],\"key\":\"Space\"}";

    /// <summary>
    /// Native id of the registered activation hotkey. NativeContext_OnBindingTriggered compares
    /// incoming ids against it to tell the toggle shortcut apart from action shortcuts.
    /// </summary>
    private uint _activationHotkeyNativeId;
    /// <summary>
    /// JSON of the activation hotkey that is currently registered, or null when none is registered.
    /// SetActivationHotkey compares against it to skip re-registering an identical shortcut.
    /// </summary>
    private string? _currentActivationHotkey;

    /// <summary>
    /// Overridden with an empty body, so the base implementation is not called when the window
    /// moves. Position bookkeeping is done once a drag ends, in WindowDragFinished.
    /// </summary>
    protected override void OnLocationChanged(System.EventArgs e)
    {
    }

    /// <summary>
    /// Outer key is the display device ID string. Inner key is a MonitorInfo built from the monitor
    /// rectangle and DPI scale. Each value holds a physical-pixel position plus whether it was
    /// centered (true) or placed by a drag (false).
    /// </summary>
    private readonly Dictionary<string, Dictionary<MonitorInfo, PositionInfo>> _monitorPositionCache = new();

    /// <summary>
    /// Read only by PositionWindowOnTargetMonitor. Any value other than the three handled strings
    /// makes positioning log an error and leave the window where it is.
    /// </summary>
    private string presentationMode = "mouse-screen";

    /// <summary>
    /// Forward map from native hotkey id to action id, used when a binding fires. It is updated
    /// together with the reverse map below.
    /// </summary>
    private readonly Dictionary<uint, string> _nativeIdsToActionsIds = new();
    /// <summary>
    /// Reverse map from action id to native id. RemoveGlobalKeyboardShortcut uses it to find what
    /// to unregister.
    /// </summary>
    private readonly Dictionary<string, uint> _actionsIdsToNativeIds = new();

    /// <summary>
    /// Places the window on the monitor chosen by presentationMode. It reuses a cached position for
    /// this device and monitor geometry when one exists. Otherwise it rescales an earlier dragged
    /// position or centers the window, and records the result before moving the window.
    /// </summary>
    internal override void PositionWindowOnTargetMonitor()
    {
        Assert.OnUIThread();

        // The cursor position is read for every mode, so a failure here aborts positioning even in
        // modes that don't use it.
        if (!PInvoke.GetCursorPos(out var cursorPosition))
        {
            Log.Error("Failed to get cursor position: {Error}", Marshal.GetLastPInvokeErrorMessage());
            return;
        }

        // By Windows convention the primary monitor's origin is at (0,0), so MonitorFromPoint at
        // that point selects it. "active-screen" follows the foreground window instead.
        var targetMonitor = presentationMode switch
        {
            "mouse-screen" => PInvoke.MonitorFromPoint(cursorPosition, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST),
            "active-screen" => PInvoke.MonitorFromWindow(PInvoke.GetForegroundWindow(), MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST),
            "primary-screen" => PInvoke.MonitorFromPoint(new Point(0, 0), MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST),
            _ => HMONITOR.Null
        };

        if (targetMonitor == HMONITOR.Null)
        {
            Log.Error("Failed to get target monitor: {Error}. Presentation mode: {Mode}", Marshal.GetLastPInvokeErrorMessage(), presentationMode);
            return;
        }

        var dpiScale = NativeMethods.GetScreenDPIScaleForMonitor(targetMonitor);
        var combinedScale = NativeMethods.GetCombinedScaleForMonitor(targetMonitor);

        // Converts the WPF size into physical pixels for this monitor. For example, 750x480 at a
        // combined scale of 1.5 gives 1125x720.
        var scaledSize = new System.Drawing.Size((int)Math.Round(Size.Width * combinedScale), (int)Math.Round(Size.Height * combinedScale));

        // Only the first positioning sees CenterScreen. Switching to Manual stops WPF from
        // applying its own startup placement on later shows.
        if (WindowStartupLocation == WindowStartupLocation.CenterScreen)
        {
            // This is necessary for the first launch, since afterwards the center position calculation uses the window position
            WindowStartupLocation = WindowStartupLocation.Manual;
            var centerPosition = GetCenterPositionOnCurrentScreen(scaledSize);
            // Dividing by the scale converts the pixel result back into the device-independent
            // units that Left and Top use.
            Left = centerPosition.X / combinedScale;
            Top = centerPosition.Y / combinedScale;
        }

        // EnsureHandle creates the native window if it doesn't exist yet, so this works before the
        // window has ever been shown.
        var windowHandle = new HWND(new WindowInteropHelper(this).EnsureHandle());

        if (!PInvoke.GetWindowRect(windowHandle, out var windowRect))
        {
            Log.Error("Failed to get window rect: {Error}", Marshal.GetLastPInvokeErrorMessage());
            return;
        }

        // If the monitor can't be mapped to a display device, no cache key can be built and the
        // window is left unmoved.
        if (NativeMethods.MonitorToDisplayDevice(targetMonitor, out var monitorInfo) is not { } displayDevice)
        {
            return;
        }
        var deviceID = displayDevice.DeviceID.ToString();

        // Together with deviceID, this forms the cache key. The same device at another resolution
        // or scale is looked up as a separate entry.
        var monitor = new MonitorInfo(monitorInfo.monitorInfo.rcMonitor, dpiScale);

        Log.Verbose("Showing window on Monitor {DeviceId} {Monitor}", deviceID, monitor);

        Point targetPosition;

        // Check if we have a cached position for this device <-> resolution pair
        if (_monitorPositionCache.TryGetValue(deviceID, out var devicePositions))
        {
            if (devicePositions.TryGetValue(monitor, out var cachedPosition))
            {
                targetPosition = cachedPosition.Position;
                Log.Verbose("Using cached position for monitor {DeviceId} {Monitor}", deviceID, monitor);
            }
            else
            {
                Log.Verbose("No cached position found for monitor {DeviceId} {Monitor}", deviceID, monitor);

                // Check if the window has been manually positioned before
                if (devicePositions.Values.Any(p => !p.IsCentered))
                {
                    // If the user has manually dragged the window, we don't want to center it again, it may be annoying tho
                    Log.Verbose("Window has been manually positioned before, not centering it again.");
                    // The first stored entry serves as the reference. After a drag the device
                    // holds exactly one entry, which is that dragged position.
                    var (oldMonitor, positionInfo) = devicePositions.First();
                    // Keeps the relative offset. For example, a window at (480,270) on a 1920x1080
                    // screen at the origin lands at (640,360) on a 2560x1440 screen at the origin.
                    targetPosition = AdjustWindowPosition(oldMonitor.Rectangle, monitor.Rectangle, positionInfo.Position);
                    devicePositions[monitor] = new PositionInfo(targetPosition, false);
                }
                else
                {
                    Log.Verbose("Centering window on monitor {DeviceId} {Monitor}", deviceID, monitor);
                    // Centers on the target monitor's own rectangle, not on the screen the window
                    // currently sits on.
                    targetPosition = GetCenterPositionOnScreen(monitorInfo.monitorInfo.rcMonitor, scaledSize);
                    devicePositions[monitor] = new PositionInfo(targetPosition, true);
                }
            }
        }
        else
        {
            Log.Verbose("No cached position found for monitor {DeviceId} {Monitor}", deviceID, monitor);
            targetPosition = GetCenterPositionOnScreen(monitorInfo.monitorInfo.rcMonitor, scaledSize);
            // First time this device is seen: center the window and mark the position as centered,
            // so a later drag or another resolution is handled by the branches above.
            _monitorPositionCache[deviceID] = new Dictionary<MonitorInfo, PositionInfo>
            {
                [monitor] = new(targetPosition, true)
            };
        }

        Log.Verbose("Setting window position to {Position} on monitor {DeviceId} {Monitor}", targetPosition, deviceID, monitor);

        // Setting the size seems necessary to prevent WPF from relying on the screen the window is currently displayed on, by forcing an update to scaling metrics.
        PInvoke.SetWindowPos(windowHandle, HWND.Null, targetPosition.X, targetPosition.Y, scaledSize.Width, scaledSize.Height, SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE);
    }

    /// <summary>
    /// Called when a drag ends. It replaces this device's cached positions with the window's new
    /// pixel location, marked as manually placed. It also corrects the pixel size when the window
    /// lands on a monitor with a different scale. If either lookup fails, nothing is cached.
    /// </summary>
    protected override void WindowDragFinished()
    {
        var windowHandle = new HWND(new WindowInteropHelper(this).EnsureHandle());
        var targetMonitor = PInvoke.MonitorFromWindow(windowHandle, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST);

        if (NativeMethods.MonitorToDisplayDevice(targetMonitor, out var monitorInfo) is not { } displayDevice || !NativeMethods.GetWindowRect(windowHandle, out var windowRect))
        {
            return;
        }

        var dpiScale = NativeMethods.GetScreenDPIScaleForMonitor(targetMonitor);
        var combinedScale = NativeMethods.GetCombinedScaleForMonitor(targetMonitor);

        var deviceID = displayDevice.DeviceID.ToString();
        var monitor = new MonitorInfo(monitorInfo.monitorInfo.rcMonitor, dpiScale);
        // Top-left corner in physical screen pixels, the same space that SetWindowPos uses in
        // PositionWindowOnTargetMonitor.
        var position = windowRect.Location;

        if (!_monitorPositionCache.TryGetValue(deviceID, out var devicePositions))
        {
            devicePositions = [];
            _monitorPositionCache[deviceID] = devicePositions;
        }

        devicePositions.Clear(); // Keep one entry only for now, it makes things easier to think about.
        // Marked false, so later shows on another resolution of this device rescale this position
        // instead of recentering.
        devicePositions[monitor] = new PositionInfo(position, false);
        Log.Information("Window dragged. Updated position cache for monitor {DeviceId} {Monitor} with position {Position}", deviceID, monitor, position);

        // Fix scaling if moved to a different DPI monitor
        var scaledSize = new System.Drawing.Size((int)Math.Round(Size.Width * combinedScale), (int)Math.Round(Size.Height * combinedScale));

        // For example, a window 750 units wide dragged from a 1.0 to a 1.5 monitor should be 1125
        // pixels wide. If the rect still reports 750, the window is resized in place at the same
        // position.
        if (scaledSize != windowRect.Size)
        {
            PInvoke.SetWindowPos(windowHandle, HWND.Null, position.X, position.Y, scaledSize.Width, scaledSize.Height, SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE);
        }
    }

    /// <summary>
    /// Forgets every cached position for every device, then centers the window on the screen that
    /// currently holds it, using the window's present pixel size.
    /// </summary>
    internal void ResetPosition()
    {
        Assert.OnUIThread();

        var windowHandle = new HWND(new WindowInteropHelper(this).EnsureHandle());
        if (!PInvoke.GetWindowRect(windowHandle, out var windowRect))
        {
            Log.Error("Failed to get window rect: {Error}", Marshal.GetLastPInvokeErrorMessage());
            return;
        }

        _monitorPositionCache.Clear();

        var positionInfo = GetCenterPositionOnCurrentScreen(windowRect.Size);
        NativeMethods.SetWindowPosition(windowHandle, positionInfo);
    }

    private Point GetCenterPositionOnCurrentScreen(System.Drawing.Size windowSize)
    {
        var interopHelper = new WindowInteropHelper(this);
        // Screen.FromHandle picks the screen that contains the largest part of the window.
        var screenInfo = System.Windows.Forms.Screen.FromHandle(interopHelper.Handle);

        return GetCenterPositionOnScreen(screenInfo.Bounds, windowSize);
    }

    /// <summary>
    /// Centers horizontally. Vertically it gives the top gap only a fraction of the free space, so
    /// the window sits above the true center.
    /// </summary>
    private Point GetCenterPositionOnScreen(Rectangle screenBounds, System.Drawing.Size windowSize)
    {
        Log.Information("Calculating center position for window with size {WindowSize} on screen {ScreenBounds}", windowSize, screenBounds);
        // Midpoints round away from zero. For example, a 1920 wide screen and an 1125 wide window
        // give 397.5, which becomes 398.
        var centerPositionHorizontally = Math.Round(screenBounds.X + ((double)screenBounds.Width - windowSize.Width) / 2, MidpointRounding.AwayFromZero);
        // If the screen is shorter than 2.2 window heights, 46% of the free height goes above the
        // window; otherwise 27%. For example, 1080 < 720×2.2 = 1584 gives (1080−720)×0.46 = 165.6,
        // which rounds to 166. A 2160 high screen gives (2160−720)×0.27 = 388.8, which rounds to
        // 389.
        var relativeHeight = screenBounds.Height < windowSize.Height * 2.2 ? 0.54 : 0.73; // Small screens (<=13") and big screens (>=13"), adjust 
        var inverseRelativeHeight = 1 - relativeHeight;
        var centerPositionVertically = Math.Round(screenBounds.Y + ((double)screenBounds.Height - windowSize.Height) * inverseRelativeHeight, MidpointRounding.AwayFromZero);
        Log.Information("Calculated center position: {X}, {Y}", centerPositionHorizontally, centerPositionVertically);
        return new Point((int)centerPositionHorizontally, (int)centerPositionVertically);
    }

    /// <summary>
    /// Adjusts the window position when the screen size changes between two monitors, keeping the window's position relative to the screen's top left corner scaled to the new screen size.
    /// </summary>
    /// <param name="oldScreenBounds">Screen rectangle bounds of the old monitor</param>
    /// <param name="newScreenBounds">Screen rectangle bounds of the new monitor</param>
    /// <param name="oldWindowPosition">The old window position on the previous monitor</param>
    public static Point AdjustWindowPosition(Rectangle oldScreenBounds, Rectangle newScreenBounds, Point oldWindowPosition)
    {
        // Compute the window's offset from the old screen's top-left corner
        var offsetX = oldWindowPosition.X - oldScreenBounds.X;
        var offsetY = oldWindowPosition.Y - oldScreenBounds.Y;

        // Calculate the scaling factors
        var scaleX = (float)newScreenBounds.Width / oldScreenBounds.Width;
        var scaleY = (float)newScreenBounds.Height / oldScreenBounds.Height;

        // Scale the offsets
        var scaledOffsetX = (int)(offsetX * scaleX);
        var scaledOffsetY = (int)(offsetY * scaleY);

        // Calculate the new position relative to the new screen's top-left corner
        var newX = newScreenBounds.X + scaledOffsetX;
        var newY = newScreenBounds.Y + scaledOffsetY;

        var result = new Point(newX, newY);
        Log.Information("Previous bounds: {OldScreenBounds} New Bounds {NewScreenBounds} Previous Position: {OldWindowPosition} New Position: {Position}", oldScreenBounds, newScreenBounds, oldWindowPosition, result);
        return result;
    }

    /// <summary>
    /// Not validated here. An unrecognised mode only shows up when the window is next positioned,
    /// as a logged error.
    /// </summary>
    internal void SetWindowPresentationMode(string mode)
    {
        presentationMode = mode;
    }

    protected override WebView2 _webView { get => webView; }

    private MainWebViewWindowViewModel ViewModel { get; } = new();

    /// <summary>
    /// DataContext is set before InitializeComponent so XAML bindings resolve against the view
    /// model. UpdateTrayIconTheme runs after it, because TrayIcon and the menu resources come from
    /// the XAML.
    /// </summary>
    internal MainWebViewWindow(DistributedTracingMetadata loadTracingMetadata) : base(WebViewIdentifier.Main, query: null, loadTracingMetadata: loadTracingMetadata)
    {
        DataContext = ViewModel;
        InitializeComponent();
        UpdateTrayIconTheme();

        InitializeShortcuts();
        InitializeSnippets();

        // Both visibility signals feed the same check, so the running-apps timer follows
        // IsEffectivelyVisible whether the window is really hidden or only transparently hidden.
        IsVisibleChanged += (_, _) =>
        {
            UpdateRunningAppsTimer();
        };

        IsTransparentlyHiddenChanged += (_, _) =>
        {
            UpdateRunningAppsTimer();
        };

        Topmost = true;
        ToggleOnFocusLossDismissal(true);
    }

    private void UpdateRunningAppsTimer()
    {
        // Passes the effective visibility as the enabled state, so the timer runs only while the
        // window counts as visible.
        App.Current.HostApi.AppDiscoveryService.ToggleRunningAppsTimer(this.IsEffectivelyVisible);
    }

    private void ToggleOnFocusLossDismissal(bool enabled)
    {
        // With dev tools enabled, the handler is never attached or removed, so the window stays up
        // when focus moves to the tools.
        if (WebViewDebugOptions.EnableDevTools) return;

        if (enabled)
        {
            Deactivated += MainWebViewWindow_Deactivated;
        }
        else
        {
            Deactivated -= MainWebViewWindow_Deactivated;
        }
    }

    private void MainWebViewWindow_Deactivated(object? sender, EventArgs e)
    {
        // Hides on deactivation unless an activation is in progress or a PauseDismissal scope is
        // active.
        if (!_isActivating && !_pauseDismissal)
        {
            HideWindow();
        }
    }

    /// <summary>
    /// Focus-loss dismissal is turned off while an action runs unfocused, and turned back on in
    /// AfterPerformActionUnfocused.
    /// </summary>
    protected override void BeforePerformActionUnfocused()
    {
        base.BeforePerformActionUnfocused();

        ToggleOnFocusLossDismissal(false);
    }

    protected override void AfterPerformActionUnfocused()
    {
        base.AfterPerformActionUnfocused();

        ToggleOnFocusLossDismissal(true);
    }

    protected override void OnAppearanceChanged()
    {
        // Dispatcher.Invoke runs the tray update synchronously on the UI thread, whichever thread
        // raised the appearance change.
        App.Current.Dispatcher.Invoke(UpdateTrayIconTheme);
    }

    /// <summary>
    /// Null until the first call, so the first SetCompactModeEnabled always applies its height
    /// whatever value is passed.
    /// </summary>
    private bool? _compactMode = null;
    private bool _pauseDismissal;

    internal void SetCompactModeEnabled(bool enabled)
    {
        // Ignore if already set
        if (_compactMode == enabled)
        {
            return;
        }

        _compactMode = enabled;

        Assert.OnUIThread();

        ResetWorkaroundFlag();

        // Writes the toggled height to both the view model and the window in one chained
        // assignment.
        Height = ViewModel.WindowHeight = ViewModel.ToggleHeight(enabled);

        // A hidden window is not moved. A visible one is repositioned because its pixel size has
        // changed.
        if (IsVisible)
        {
            PositionWindowOnTargetMonitor();
        }
    }

    internal void ToggleTrayIcon(bool isVisible)
    {
        Assert.OnUIThread();

        Log.Information("Tray icon created: {Status}. Current {Visibility}. Setting tray icon visibility to {NewVisibility}", TrayIcon.IsCreated, TrayIcon.Visibility, isVisible);
        if (isVisible)
        {
            TrayIcon.Visibility = Visibility.Visible;
            UpdateTrayIconTheme();
        }
        else
        {
            TrayIcon.Visibility = Visibility.Hidden;
        }
    }

    /// <summary>
    /// Runs once the initial render and preferences are done. Nulling the tracer stops a second
    /// Ready call from finishing it again.
    /// </summary>
    internal override void Ready()
    {
        base.Ready();

        // At this point, window is ready, prefs are loaded so the initial window render is finished.
        // We can end the app startup tracing
        App.Current.StartupTracer?.Finish();
        App.Current.StartupTracer = null;
    }

    private void ToggleWindowVisibility()
    {
        Assert.OnUIThread();

        // A visible window is hidden unless dismissal is paused. A hidden one closes any welcome
        // window before showing itself.
        if (IsEffectivelyVisible)
        {
            if (!_pauseDismissal) HideWindow();
        }
        else
        {
            App.Current.WelcomeWindow?.Close();
            ShowWindow();
        }
    }

    protected override void OnLostFocus(RoutedEventArgs e)
    {
        HideWindow();
        base.OnLostFocus(e);
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);

        CleanupShortcuts();
        CleanupSnippets();
    }

    /// <summary>
    /// Subscribes to binding events and then registers the default activation shortcut.
    /// UInt32.MaxValue in the returned array marks a shortcut that failed to register.
    /// </summary>
    private void InitializeShortcuts()
    {
        NativeContext.OnBindingTriggered += NativeContext_OnBindingTriggered;

        // Register default activation shortcut
        var ids = NativeContext.RegisterHotkeys([DEFAULT_ACTIVATION_SHORTCUT]);
        // One shortcut was passed in, so any other result length means the native call itself
        // misbehaved, not that registration failed.
        if (ids.Length != 1)
        {
            Log.Fatal("FFI error when calling RegisterHotkeys on webview {Identifier}", Identifier.ToString());
            return;
        }
        var id = ids[0];
        if (id != UInt32.MaxValue)
        {
            _activationHotkeyNativeId = id;
            _currentActivationHotkey = DEFAULT_ACTIVATION_SHORTCUT;
        }
        else
        {
            Log.Error("Failed to register activation shortcuts on webview {Identifier}", Identifier.ToString());
        }
    }

    /// <summary>
    /// Swaps the activation hotkey for the given JSON shortcut. Passing the current shortcut again
    /// does nothing.
    /// </summary>
    internal void SetActivationHotkey(string jsonShortcut)
    {
        Assert.OnUIThread();

        if (jsonShortcut == _currentActivationHotkey)
        {
            return;
        }

        // The old hotkey is unregistered before the new one is registered. Its string is cleared
        // at that point, so if the new registration fails, any shortcut can be set again later.
        if (_currentActivationHotkey != null)
        {
            NativeContext.UnregisterHotkey(_activationHotkeyNativeId);
            _currentActivationHotkey = null;
        }

        // Doesn't seem like multiple ids are ever returned at once (and I haven't found how to tell apart hotkeys that support a range or multiple keys)
        var ids = NativeContext.RegisterHotkeys([jsonShortcut]);
        // An empty result leaves no activation hotkey registered, with _currentActivationHotkey
        // already null.
        if (ids.Length == 0)
        {
            return;
        }

        if (ids[0] == UInt32.MaxValue)
        {
            Log.Error("Failed to register new activation hotkey on webview {Identifier}", Identifier.ToString());
            return;
        }
        _activationHotkeyNativeId = ids[0];
        _currentActivationHotkey = jsonShortcut;
    }

    /// <summary>
    /// actionIds and jsonShortcuts are parallel arrays, and the returned native ids are read by the
    /// same index. Failed entries are skipped and make the result false, while the others are still
    /// stored.
    /// </summary>
    internal bool RegisterGlobalKeyboardShortcuts(
        string[] actionIds,
        string[] jsonShortcuts
    )
    {
        Assert.OnUIThread();

        var allRegistered = true;

        var nativeIds = NativeContext.RegisterHotkeys(jsonShortcuts);
        Log.Information("Registering {ShortcutsCount} shortcuts", jsonShortcuts.Length);

        for (var i = 0; i < nativeIds.Length; i++)
        {
            var nativeId = nativeIds[i];

            if (nativeId == UInt32.MaxValue)
            {
                allRegistered = false;
                continue;
            }

            // A repeated action id is logged and then overwritten, so the forward map points to
            // the newest native id.
            if (_actionsIdsToNativeIds.ContainsKey(actionIds[i]))
            {
                Log.Error("App hotkey {Hotkey} is already registered. Overwriting the previous action on webview {Identifier}", jsonShortcuts[i], Identifier.ToString());
            }

            _nativeIdsToActionsIds[nativeId] = actionIds[i];
            _actionsIdsToNativeIds[actionIds[i]] = nativeId;
        }

        return allRegistered;
    }

    /// <summary>
    /// Looks up the native id for the action, unregisters it, and removes it from both maps. An
    /// unregister failure is only logged, and the maps are still cleared.
    /// </summary>
    internal void RemoveGlobalKeyboardShortcut(string actionId)
    {
        Assert.OnUIThread();

        Log.Information("Removing {Action} shortcut", actionId);
        if (!_actionsIdsToNativeIds.TryGetValue(actionId, out var nativeId))
        {
            Log.Logger.ErrorWithoutSentry("Couldn't find binding id for {Action}", actionId);
            return;
        }

        if (!NativeContext.UnregisterHotkey(nativeId))
        {
            Log.Error("Couldn't unregister {Action} shortcut", actionId);
        }

        _actionsIdsToNativeIds.Remove(actionId);

        if (!_nativeIdsToActionsIds.Remove(nativeId))
        {
            Log.Error("Tried to remove unknown native ID: {NativeId}", nativeId);
        }
    }

    /// <summary>
    /// Removal and re-registration run in order. If the action had no binding, removal just logs,
    /// and the new shortcut is still registered.
    /// </summary>
    internal bool UpdateGlobalKeyboardShortcut(string actionId, string jsonShortcut)
    {
        Assert.OnUIThread();

        Log.Information("Updating {Action} to {Shortcut}", actionId, jsonShortcut);
        RemoveGlobalKeyboardShortcut(actionId);
        return RegisterGlobalKeyboardShortcuts([actionId], [jsonShortcut]);
    }

    /// <summary>
    /// Ignores every binding until onboarding is complete. The activation id toggles the window,
    /// and any other known id is forwarded to the backend as an action command.
    /// </summary>
    private async void NativeContext_OnBindingTriggered(uint shortcutId)
    {
        if (!await App.Current.HasCompletedOnboardingAsync())
        {
            return;
        }

        if (shortcutId == _activationHotkeyNativeId)
        {
            // A second press while activation is under way is dropped, so the toggle doesn't fight
            // an activation that hasn't finished.
            if (_isActivating)
            {
                return;
            }

            // Before showing window, ensure that the primary webview is available and ready for interaction. For reducing input latency on cold starts
            await App.EnsureReadyForUserInteraction();

            // Fire-and-forget. The toggle runs on the UI thread because ToggleWindowVisibility
            // asserts it.
            _ = App.Current.Dispatcher.InvokeAsync(ToggleWindowVisibility);
        }
        else if (_nativeIdsToActionsIds.TryGetValue(shortcutId, out var actionId))
        {
            // The IPC call runs on the thread pool with its own try/catch. An exception escaping
            // an async void handler could not be observed by any caller.
            await Task.Run(async () =>
            {
                try
                {
                    await IPC.Client.General.OpenBrirenoCommand(new IPC.Client.General.OpenBrirenoCommandInput(id: actionId), WebViewIdentifier.Main);
                }
                catch (Exception e)
                {
                    Log.Error(e, "Couldn't notify backend about a triggered shortcut on webview {Identifier}", Identifier.ToString());
                }
            });
        }
    }

    private void CleanupShortcuts()
    {
        NativeContext.OnBindingTriggered -= NativeContext_OnBindingTriggered;
    }

    internal void InitializeSnippets()
    {
        NativeContext.OnSnippetMatched += NativeContext_OnSnippetMatched;
    }

    /// <summary>
    /// Only the enabled flag is passed to the native layer. Registered snippets stay registered
    /// when expansion is turned off.
    /// </summary>
    internal void UpdateAutoExpansionConfig(IPC.Client.Snippets.SnippetsAutoExpansionConfig config)
    {
        NativeContext.EnableSnippetAutoExpansion(config.enabled);
        Log.Information("[Snippets] Configure snippet auto expansion: enabled={Enabled}", config.enabled);
    }

    /// <summary>
    /// Fetches every keyword snippet from the backend and registers their ids and keywords as
    /// parallel arrays. async void, so all failures are caught and logged here.
    /// </summary>
    internal async void RegisterSnippets()
    {
        try
        {
            var snippets = await Brireno.IPC.Client.Snippets.GetAllKeywordSnippets();

            // The id is cast to uint for the native layer. NativeContext_OnSnippetMatched casts it
            // back to int for the IPC request.
            uint[] snippetIds = snippets.Select(s => (uint)s.id).ToArray();
            string[] keywords = snippets.Select(s => s.keyword).ToArray();

            RegisterSnippets(snippetIds, keywords);
            Log.Information("[Snippets] Registered {Count} snippets for auto-expansion", keywords.Length);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "[Snippets] Failed to register snippets");
        }
    }

    /// <summary>
    /// Unregisters the ids of the snippets the backend returns right now, fetched the same way as
    /// in RegisterSnippets.
    /// </summary>
    internal async void UnregisterSnippets()
    {
        try
        {
            var snippets = await Brireno.IPC.Client.Snippets.GetAllKeywordSnippets();
            uint[] snippetIds = snippets.Select(s => (uint)s.id).ToArray();

            RemoveSnippets(snippetIds);
            Log.Information("[Snippets] Unregistered {Count} snippets", snippetIds.Length);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "[Snippets] Failed to unregister snippets");
        }
    }

    internal void RegisterSnippets(uint[] snippetIds, string[] keywords)
    {
        NativeContext.RegisterSnippets(snippetIds, keywords);
        Log.Information("[Snippets] Registering {Count} snippets", keywords.Length);
    }

    internal void RemoveSnippets(uint[] snippetIds)
    {
        // Results line up with snippetIds by index. A false entry is only warned about, and the
        // remaining ids are still processed.
        var results = NativeContext.UnregisterSnippets(snippetIds);
        for (int i = 0; i < results.Length; i++)
        {
            if (!results[i])
            {
                Log.Warning("[Snippets] Failed to unregister snippet ID: {SnippetId}", snippetIds[i]);
            }
        }
        Log.Information("[Snippets] Removing {Count} snippets", snippetIds.Length);
    }

    /// <summary>
    /// Resolves the matched snippet over IPC on a thread-pool thread, then types the resolved text
    /// through NativeContext. Onboarding must be complete for anything to happen.
    /// </summary>
    private async void NativeContext_OnSnippetMatched(uint snippetId)
    {
        if (!App.Current.Data.HasCompletedOnboarding())
        {
            return;
        }

        await Task.Run(async () =>
        {
            try
            {
                var sw = Stopwatch.StartNew();
                // Visibility is read on the UI thread before the round-trip. If the window was
                // hidden then, it is hidden again afterwards, including when the user cancels.
                bool needsHide = !App.Current.Dispatcher.Invoke(() => IsEffectivelyVisible);
                var output = await IPC.Client.Snippets.ExpandSnippet(
                    new Brireno.IPC.Client.Snippets.ExpandSnippetInput(snippetId: (int)snippetId),
                    WebViewIdentifier.Main
                );
                sw.Stop();
                if (needsHide) App.Current.Dispatcher.Invoke(() => HideWindow());
                if (output.cancelled) return; // User cancelled (volatile snippet left empty)

                if (output.resolvedText != null)
                {
                    // A null resolvedText that isn't a cancellation expands nothing.
                    PerformSnippetExpansion(snippetId, output.resolvedText);
                }
                Log.Information("[Snippets] IPC round-trip: {Ms}ms (cancelled: {Cancelled})", sw.ElapsedMilliseconds, output.cancelled);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[Snippets] Failed to expand snippet");
            }
        });
    }

    /// <summary>
    /// Upper bound, in UTF-8 bytes, on the text sent to the native expansion.
    /// </summary>
    private const int COMMON_AX_MAXTEXT_BYTES = 65536;

    /// <summary>
    /// Truncates text longer than the byte cap, then asks the native layer to expand the given
    /// snippet with it.
    /// </summary>
    private void PerformSnippetExpansion(uint snippetId, string resolvedText)
    {
        var bytes = System.Text.Encoding.UTF8.GetByteCount(resolvedText);
        if (bytes > COMMON_AX_MAXTEXT_BYTES)
        {
            Log.Error("[Snippets] Resolved snippet text ({Bytes} bytes) exceeds maximum size ({MaxBytes} bytes), truncating", bytes, COMMON_AX_MAXTEXT_BYTES);
            // Truncate at UTF-8 char boundary instead of raw bytes (otherwise breaks multi-byte chars)
            var utf8 = System.Text.Encoding.UTF8;
            var buf = utf8.GetBytes(resolvedText);
            // A Decoder without flushing holds a trailing incomplete byte sequence in its state
            // instead of emitting a replacement character. For example, if byte 65536 falls inside
            // a 3-byte character, that character is dropped.
            var decoder = utf8.GetDecoder();
            var chars = new char[decoder.GetCharCount(buf, 0, COMMON_AX_MAXTEXT_BYTES)];
            decoder.GetChars(buf, 0, COMMON_AX_MAXTEXT_BYTES, chars, 0);
            resolvedText = new string(chars);
        }
        NativeContext.ExpandSnippet(snippetId, resolvedText);
        Log.Information("[Snippets] Expanded snippet successfully");
    }

    private void CleanupSnippets()
    {
        NativeContext.OnSnippetMatched -= NativeContext_OnSnippetMatched;
    }

    /// <summary>
    /// Sets the pause flag until the returned object is disposed. It is checked by
    /// MainWebViewWindow_Deactivated and ToggleWindowVisibility.
    /// </summary>
    internal override OnScopeExit PauseDismissal()
    {
        this._pauseDismissal = true;
        return new OnScopeExit(() => this._pauseDismissal = false);
    }

    // Cached tray icon context menus, one per theme
    private ContextMenu? _darkModeMenu;
    private ContextMenu? _lightModeMenu;

    /// <summary>
    /// Picks the dark or light tray menu and icon. In Auto mode it follows the system theme
    /// watcher; otherwise it follows the window's explicit appearance. The two menus are looked up
    /// once and then reused.
    /// </summary>
    private void UpdateTrayIconTheme()
    {
        if (TrayIcon == null) return;
        var isEffectivelyDark = Appearance == WebViewWindowAppearance.Auto ? App.Current.SystemThemeWatcher.IsDarkMode : Appearance == WebViewWindowAppearance.Dark;

        // Update Context Menu based on theme
        // Find them the first time and cache them
        if (_darkModeMenu == null && _lightModeMenu == null)
        {
            // FindResource throws if the key is missing, so both menu resources must exist in the
            // window's resources.
            _darkModeMenu = (ContextMenu)FindResource("NotifyContextMenuDark");
            _lightModeMenu = (ContextMenu)FindResource("NotifyContextMenuLight");
            // A ContextMenu does not inherit the window's DataContext, so the view model with the menu
            // commands is handed on here.
            _darkModeMenu.DataContext = ViewModel;
            _lightModeMenu.DataContext = ViewModel;
        }

        TrayIcon!.ContextMenu = isEffectivelyDark ? _darkModeMenu : _lightModeMenu;

        var trayIcon = isEffectivelyDark ? "pack://application:,,,/brireno-tray-dark.png" : "pack://application:,,,/brireno-tray-light.png";


        // The PNG is wrapped as the background of a generated icon, loaded from the application's
        // packed resources.
        TrayIcon.IconSource = new GeneratedIconSource() { BackgroundSource = new BitmapImage(new Uri(trayIcon)) };
    }

    /// <summary>
    /// Starts a copy-only drag of the given paths from the web view. Paths that exist neither as a
    /// file nor as a directory are dropped, and no drag starts if none remain.
    /// </summary>
    internal void StartFileDrag(IEnumerable<string> items)
    {
        var dataObject = new DataObject();
        var fileDropList = new StringCollection();

        foreach (var item in items)
        {
            if (System.IO.File.Exists(item) || Directory.Exists(item))
            {
                fileDropList.Add(item);
            }
        }

        // Only pass along valid ones to drop
        if (fileDropList.Count == 0)
        {
            return;
        }

        dataObject.SetFileDropList(fileDropList);

        // DoDragDrop blocks until the user drops or cancels the drag.
        System.Windows.DragDrop.DoDragDrop(webView, dataObject, DragDropEffects.Copy);
    }
}
