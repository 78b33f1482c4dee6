/*
 * Hosts a WebView2 control in a borderless, layered WPF window and keeps the page, the window and
 * the system in step. Loading hides the window, then EnsureCoreWebView2Async raises the
 * initialization handler, which sets up the bridge, settings, startup scripts and event handlers
 * and finally sets the page source. Navigation completion and the frontend's Ready call complete
 * two task sources; WaitForInitializationAsync and every IPC send await them before showing the
 * window or sending. ShowWindow and HideWindow share the _isActivating guard: the main window is
 * hidden by making it transparent and click-through, other windows by a real hide, and visibility
 * and focus changes are reported through the Client calls except for the HUD. The class also drags
 * the window by hand, runs actions with focus handed to the previous foreground window under a
 * static lock, and reaches the WebView2 controller through reflection on private members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.Web.WebView2.Core;
using Brireno.IPC;
using Brireno.Utils;
using Brireno.ViewModels;
using Serilog;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.WindowsAndMessaging;
using Wpf.Ui;
using Wpf.Ui.Appearance;
using Wpf.Ui.Controls;
using Application = System.Windows.Application;
using WebViewIdentifier = Brireno.IPC.WebViewIdentifier;
using CsBindgen;

namespace Brireno;

public abstract class WebViewWindow : Window
{
    /// <summary>
    /// Static, so one PerformActionUnfocused call runs at a time across all windows of every
    /// subclass, not just within one window; an initial and maximum count of 1 makes it a
    /// mutual-exclusion lock.
    /// </summary>
    private static readonly SemaphoreSlim _actionLock = new(1, 1);

    /// <summary>
    /// Win32 message sent to every top-level window when the display resolution changes.
    /// </summary>
    private const int WM_DISPLAYCHANGE = 0x007E;
    /// <summary>
    /// Win32 message sent when the window's DPI changes, for example after it moves to a monitor
    /// with a different scale.
    /// </summary>
    private const int WM_DPICHANGED = 0x02E0;
    /// <summary>
    /// Left-button-up message, posted to the window that held mouse capture before a drag so it
    /// sees the press end.
    /// </summary>
    private const uint WM_LBUTTONUP = 0x0202;

    protected readonly WebViewWindowOptions _options;
    protected readonly WebViewLog _log;

    /// <summary>
    /// Each concrete subclass supplies its own control; the base class subscribes to it on load,
    /// configures its CoreWebView2 and disposes it in OnClosed.
    /// </summary>
    protected abstract Microsoft.Web.WebView2.Wpf.WebView2 _webView { get; }
    /// <summary>
    /// Completed by the first NavigationCompleted event; later navigations call TrySetResult again,
    /// which does nothing. RunContinuationsAsynchronously keeps awaiters from running inline inside
    /// the event handler that completes it.
    /// </summary>
    protected readonly TaskCompletionSource<bool> _navigationCompletedTcs =
        new(TaskCreationOptions.RunContinuationsAsynchronously);

    /// <summary>
    /// Completed only by Ready(), when the frontend reports it can take messages; every IPC send
    /// awaits it, so nothing reaches the bridge before then.
    /// </summary>
    protected readonly TaskCompletionSource<bool> _frontendReadyTcs =
        new(TaskCreationOptions.RunContinuationsAsynchronously);

    /// <summary>
    /// Created only for the HUD identifier and exposed to page script only for the HUD; it is null
    /// in every other window.
    /// </summary>
    protected readonly WebViewResizer _webViewResizer;
    /// <summary>
    /// Assigned when CoreWebView2 initialization succeeds and null before that; OnBackendLaunched
    /// reloads the page instead of pushing config while it is null.
    /// </summary>
    protected WebView2Bridge _bridge;
    /// <summary>
    /// True while ShowWindow is showing the window; HideWindow returns early while it is set, and a
    /// second ShowWindow call only repositions.
    /// </summary>
    protected bool _isActivating;
    /// <summary>
    /// Backing field for IsTransparentlyHidden; true while the main window is transparent and
    /// click-through instead of hidden.
    /// </summary>
    private bool _isTransparentlyHidden;
    /// <summary>
    /// Set around PerformActionUnfocused so the focus swaps it makes are not reported to the
    /// frontend and system clients.
    /// </summary>
    private bool _suppressFocusReporting;
    /// <summary>
    /// Id returned when the load-tracing script is registered, kept so RemoveLoadTracingMetadata
    /// can unregister it.
    /// </summary>
    private string? _loadTracingScriptIdentifier;
    private readonly DistributedTracingMetadata? _loadTracingMetadata;
    /// <summary>
    /// Whether UpdateWindowPos has already run on the WebView since the window was created or since
    /// the last display or DPI change.
    /// </summary>
    private bool _usedWorkaroundForLegacyWebView2;

    public readonly WebViewIdentifier Identifier;

    /// <summary>
    /// Non-public WebView2 base type looked up by full name; GetType returns null when no type of
    /// that name exists, which the constructor checks.
    /// </summary>
    private readonly Type webView2BaseType = typeof(Microsoft.Web.WebView2.Wpf.WebView2).Assembly.GetType("Microsoft.Web.WebView2.Wpf.WebView2Base")!;

    /// <summary>
    /// Private field on the WebView2 control that holds the base instance; read by
    /// GetCoreWebView2Controller.
    /// </summary>
    private readonly FieldInfo webView2BaseFieldInfo = typeof(Microsoft.Web.WebView2.Wpf.WebView2)
        .GetField("m_webview2Base", BindingFlags.NonPublic | BindingFlags.Instance)!;

    /// <summary>
    /// Non-public CoreWebView2Controller property of the base type; stays null when the base type
    /// cannot be found.
    /// </summary>
    private readonly PropertyInfo coreWebView2ControllerPropertyInfo;
    /// <summary>
    /// HwndSource carrying the WndProc hook; set once the native handle exists and removed and
    /// disposed in OnClosed.
    /// </summary>
    private HwndSource? _source;

    /// <summary>
    /// Starts at the enum's default value, so assigning that same value to Appearance first only
    /// logs and applies nothing.
    /// </summary>
    private WebViewWindowAppearance _appearance;

    /// <summary>
    /// private protected limits construction to subclasses in this assembly. The identifier decides
    /// the options, whether a resizer exists and which features the page gets later.
    /// </summary>
    private protected WebViewWindow(
        WebViewIdentifier identifier,
        string? query = null,
        DistributedTracingMetadata? loadTracingMetadata = null,
        string? aiModeId = null
    )
    {
        Identifier = identifier;
        // The options derived here decide caching on close, hiding on Escape and the root URI that
        // initialization navigates to.
        _options = WebViewWindowOptions.From(identifier, query, aiModeId);
        if (identifier == WebViewIdentifier.Hud)
        {
            _webViewResizer = new WebViewResizer(this);
        }
        _log = new WebViewLog(identifier.ToString());
        _loadTracingMetadata = loadTracingMetadata;

        // AllowsTransparency needs WindowStyle.None, set below before the window is shown;
        // together they give a layered window with no frame and no resize border.
        AllowsTransparency = true;
        // Alpha 1 keeps the surface almost invisible while still being hit-tested, since layered
        // windows pass mouse input through fully transparent pixels.
        Background = new SolidColorBrush(Color.FromArgb(1, 255, 255, 255));
        BorderThickness = new Thickness(0);
        ResizeMode = ResizeMode.NoResize;
        WindowStyle = WindowStyle.None;
        Loaded += WebViewWindow_Loaded;

        // Only the dark case is applied at construction; later system changes arrive through
        // SystemThemeWatcher_Changed, which Loaded subscribes.
        if (App.Current.SystemThemeWatcher.IsDarkMode)
        {
            Log.Information("System in darkMode, applying theme");
            UpdateWPFUITheme(true);
        }

        // Fallback when the field name lookup returns null: take the first private instance field
        // whose type is exactly the base type.
        if (webView2BaseType is not null)
        {
            webView2BaseFieldInfo ??= typeof(Microsoft.Web.WebView2.Wpf.WebView2).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(f => f.FieldType == webView2BaseType)!;
            coreWebView2ControllerPropertyInfo = webView2BaseType.GetProperty("CoreWebView2Controller",
                BindingFlags.NonPublic | BindingFlags.Instance)!;
        }
    }

    public event EventHandler? IsTransparentlyHiddenChanged;

    /// <summary>
    /// Requested window size in WPF units, read from the view model; ResizeWebViewWindow relies on
    /// it, so positioning throws unless DataContext is a ViewModelBase.
    /// </summary>
    internal Size Size
    {
        get
        {
            if (DataContext is ViewModelBase vm)
            {
                return new Size(vm.WindowWidth, vm.WindowHeight);
            }
            throw new InvalidOperationException("DataContext must be of type ViewModelBase to get window size.");
        }
    }

    /// <summary>
    /// A transparently hidden main window is still visible to WPF, so visibility checks go through
    /// this combined flag.
    /// </summary>
    public bool IsEffectivelyVisible => IsVisible && !IsTransparentlyHidden;
    public bool IsTransparentlyHidden
    {
        get => _isTransparentlyHidden;
        private set
        {
            // The event fires only on a real change; setting the same value twice raises nothing.
            if (_isTransparentlyHidden != value)
            {
                _isTransparentlyHidden = value;
                IsTransparentlyHiddenChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// True only when the window is loaded, effectively visible and its native handle is the
    /// current foreground window.
    /// </summary>
    public bool IsForeground => IsLoaded
                                && IsEffectivelyVisible
                                 && new WindowInteropHelper(this).Handle == (nint)PInvoke.GetForegroundWindow();

    /// <summary>
    /// Reports focus to the per-window general client and, with the lowercase identifier name, to
    /// the system client; skipped for the HUD and while PerformActionUnfocused suppresses
    /// reporting.
    /// </summary>
    private async void ReportWindowFocus(bool focused)
    {
        if (_suppressFocusReporting
             || Identifier == WebViewIdentifier.Hud) return;

        await Client.General.UpdateWindowFocus(
            new Client.General.UpdateWindowFocusInput(focused),
            Identifier.ToWebViewIdentifier()
        );
        await Client.System.UpdateWindowFocus(
            new Client.System.UpdateWindowFocusInput(Identifier.ToWebViewIdentifier().ToString().ToLower(), focused)
        );
    }

    /// <summary>
    /// This is the first point where the native handle exists, so the system menu change and the
    /// message hook must be set up here rather than in the constructor.
    /// </summary>
    protected override void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);

        NativeMethods.DisableSystemMenu(this);
        SubscribeToHotkeyRecordingEvents();

        // Subscribe to system events
        _source = (HwndSource)PresentationSource.FromVisual(this)!;
        _source?.AddHook(WndProc);
    }

    /// <summary>
    /// Watches display and DPI changes so the next ShowWindow repeats the WebView position update;
    /// the DPI message is marked handled, and its suggested rectangle is only logged, not applied.
    /// </summary>
    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam, ref bool handled)
    {
        if (msg is WM_DISPLAYCHANGE or WM_DPICHANGED)
        {
            if (msg == WM_DPICHANGED)
            {
                handled = true;
                // The low word of wParam carries the new DPI; for example a wParam of 0x00900090
                // gives 144, which is 150% scaling.
                var dpi = (short)(wparam.ToInt32() & 0xffff);
                var rect = Marshal.PtrToStructure<RECT>(lparam);
                Log.Information("DPI Changed to {Dpi}. Suggested Rect: {SuggestedRect}", dpi, (System.Drawing.Rectangle)rect);
            }
            if (msg == WM_DISPLAYCHANGE)
            {
                Log.Information("Display Changed");
            }
            // Both messages clear the flag, so the next ShowWindow calls UpdateWindowPos again.
            ResetWorkaroundFlag();
        }

        // Returning zero with handled left false lets the display-change message continue through
        // normal processing.
        return IntPtr.Zero;
    }

    protected override void OnActivated(EventArgs e)
    {
        base.OnActivated(e);
        // The shadow is refreshed on every activation, then focus is reported.
        NativeMethods.RefreshShadowForLayeredWindow(this, Identifier);
        ReportWindowFocus(true);
    }

    protected override void OnDeactivated(EventArgs e)
    {
        base.OnDeactivated(e);
        ReportWindowFocus(false);
    }

    protected override void OnLocationChanged(EventArgs e)
    {
        base.OnLocationChanged(e);

        // Every move re-fits the window to the monitor it now sits on, since that monitor's scale
        // and work area can differ.
        PositionWindowOnTargetMonitor();
    }

    /// <summary>
    /// A text scale change reuses the same monitor fitting, so the pixel size follows the new
    /// scale.
    /// </summary>
    protected internal virtual void OnTextScaleChanged()
    {
        PositionWindowOnTargetMonitor();
    }

    protected override void OnStateChanged(EventArgs e)
    {
        base.OnStateChanged(e);
        // Minimized counts as hidden for the frontend; normal and maximized both count as visible.
        NotifyVisibilityChange(WindowState != WindowState.Minimized);
    }

    /// <summary>
    /// Closing the main window starts app shutdown and lets the close go ahead; outside shutdown, a
    /// cached window cancels the close and hides instead; anything else closes. The closed
    /// notification below is sent for every non-HUD close request, including one turned into a
    /// hide.
    /// </summary>
    protected override void OnClosing(CancelEventArgs e)
    {
        if (!App.Current.IsShuttingDown && this is MainWebViewWindow)
        {
            App.Current.IsShuttingDown = true;
        }
        else if (!App.Current.IsShuttingDown
                 && _options.CachedWebView)
        {
            e.Cancel = true;
            HideWindow();
        }

        if (Identifier != WebViewIdentifier.Hud)
        {
            var windowId = Identifier.ToWebViewIdentifier().ToString().ToLower();
            // Sent on the thread pool without awaiting, so closing does not wait on the client
            // call.
            _ = Task.Run(async () => await Client.System.UpdateWindowClosed(new Client.System.UpdateWindowClosedInput(windowId)));
        }
        base.OnClosing(e);
    }

    /// <summary>
    /// Unhooks native events and the theme watcher, marks the bridge inactive, then disposes the
    /// WebView before the base class finishes closing.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
        UnsubscribeFromHotkeyRecordingEvents();

        _source?.RemoveHook(WndProc);
        _source?.Dispose();
        App.Current.SystemThemeWatcher.Changed -= SystemThemeWatcher_Changed;

        if (_bridge is not null)
        {
            _bridge.IsActive = false;
        }

        _webView.Dispose();
        base.OnClosed(e);
    }

    /// <summary>
    /// Tasks that must finish before the window may be shown; the main and settings windows also
    /// wait for application discovery.
    /// </summary>
    private List<Task> InitializationTasks
    {
        get
        {
            List<Task> tasks = [_navigationCompletedTcs.Task, _frontendReadyTcs.Task];
            if (this is MainWebViewWindow || this is SettingsWebViewWindow)
            {
                tasks.Add(App.ApplicationDiscoveryCompleted);
            }
            return tasks;
        }
    }

    /// <summary>
    /// The continuation after the await may run off the UI thread, so showing is marshalled through
    /// the dispatcher; showWhenReady false only waits.
    /// </summary>
    internal async Task WaitForInitializationAsync(bool showWhenReady = true)
    {
        await Task.WhenAll(InitializationTasks);
        if (showWhenReady)
        {
            await Dispatcher.InvokeAsync(() => ShowWindow());
        }
    }

    /// <summary>
    /// Completes the navigation task on the first navigation; React dev tools are injected after
    /// every completed navigation when that debug option is on.
    /// </summary>
    private async void webViewWindowWebView_NavigationCompleted(object? sender,
        CoreWebView2NavigationCompletedEventArgs? e)
    {
        _navigationCompletedTcs.TrySetResult(true);

        if (WebViewDebugOptions.EnableReactDevTools)
        {
            await _webView.ExecuteScriptAsync(WebViewWindowHelperScripts.LoadReactDevTools);
        }
    }

    /// <summary>
    /// Allows a certificate only when the error is CertificateIsInvalid and its thumbprint matches
    /// the legacy backend's server certificate; every other error is logged and the request
    /// cancelled.
    /// </summary>
    private void webViewWindowWebView_ServerCertificateErrorDetected(
        object? sender,
        CoreWebView2ServerCertificateErrorDetectedEventArgs? e)
    {
        var certificate = e.ServerCertificate;

        if (e.ErrorStatus is CoreWebView2WebErrorStatus.CertificateIsInvalid
            && ValidateServerCertificate(certificate))
        {
            e.Action = CoreWebView2ServerCertificateErrorAction.AlwaysAllow;
            return;
        }

        Log.Error("Server certificate error detected. Error status: {ErrorStatus} on webview {Identifier}", e.ErrorStatus, Identifier.ToString());
        e.Action = CoreWebView2ServerCertificateErrorAction.Cancel;
    }

    /// <summary>
    /// Only the legacy backend carries a server certificate to compare against; with any other
    /// backend this returns false.
    /// </summary>
    private bool ValidateServerCertificate(CoreWebView2Certificate certificate)
    {
        if (App.Current.Backend is LegacyBackend legacyBackend)
        {
            var currentCertificate = certificate.ToX509Certificate2();
            return legacyBackend.Certificates.ServerCertificate.Thumbprint == currentCertificate?.Thumbprint;
        }

        return false;
    }

    /// <summary>
    /// Picks the first mutually trusted certificate; with none, the request is still marked
    /// handled, so it continues with no client certificate selected.
    /// </summary>
    private void webViewWindowWebView_ClientCertificateRequested(object? sender,
        CoreWebView2ClientCertificateRequestedEventArgs e)
    {
        e.Handled = true;
        Log.Verbose("Client certificate requested. Mutuals: {Mutuals} on webview {Identifier}", e.MutuallyTrustedCertificates.Count, Identifier.ToString());
        if (e.MutuallyTrustedCertificates.Count == 0) return;
        e.SelectedCertificate = e.MutuallyTrustedCertificates[0];
        e.Handled = true;
    }

    /// <summary>
    /// On failure it logs and returns, so no bridge, settings, scripts or source are set up. On
    /// success the bridge, handlers, settings and startup scripts are all in place before the
    /// source is set, so the first document already gets them.
    /// </summary>
    protected virtual async Task webViewWindowWebView_CoreWebView2InitializationCompleted(object sender,
        CoreWebView2InitializationCompletedEventArgs e)
    {
        if (!e.IsSuccess)
        {
            Log.Fatal(e.InitializationException, "Initialization failed on webview {Identifier}", Identifier.ToString());
            return;
        }

        var coreWebView = _webView.CoreWebView2!;
        if (Identifier != WebViewIdentifier.Hud)
        {
            // The HUD is left out; other windows react when the backend relaunches.
            App.Current.Backend.Launched += OnBackendLaunched;
        }

        _bridge = new WebView2Bridge(_webView.CoreWebView2!, this);

        // The process-failure and custom-resource handlers are keyed by identifier, so each window
        // registers its own CoreWebView2.
        App.Current.WebView2Env.RegisterProcessFailedHandler(coreWebView, Identifier);
        App.Current.WebViewCustomResourceHandler.RegisterFor(coreWebView, Identifier);

        // The debug options control the error page, context menus, dev tools and browser hotkeys;
        // dialogs, zoom and the status bar are always off.
        var settings = coreWebView.Settings;
        settings.AreDefaultScriptDialogsEnabled = false;
        settings.IsZoomControlEnabled = false;
        settings.IsPinchZoomEnabled = false;
        settings.IsStatusBarEnabled = false;
        settings.IsScriptEnabled = true;
        settings.IsWebMessageEnabled = true;
        settings.IsBuiltInErrorPageEnabled = WebViewDebugOptions.EnableContextMenu;
        settings.AreBrowserAcceleratorKeysEnabled = WebViewDebugOptions.EnableBrowserBuiltInHotkeys;
        settings.AreDefaultContextMenusEnabled = WebViewDebugOptions.EnableContextMenu;
        settings.AreDevToolsEnabled = WebViewDebugOptions.EnableDevTools;
        // The user agent carries the app version, OS architecture and OS version, in the form
        // Brireno/version (Windows-arch osversion).
        settings.UserAgent = $"Brireno/{App.Version} (Windows-{Brireno.Utils.Environment.OsArch} {System.Environment.OSVersion.Version})";

        _webView.KeyDown += WebView_KeyDown;

        // Capacity 10 matches the ten scripts every window gets; the conditional scripts below are
        // appended after them.
        var scripts = new List<string>(10)
        {
            WebViewWindowHelperScripts.SetWebViewIdentifier(Identifier.ToWebViewIdentifier().ToString().ToLower()),
            WebViewWindowHelperScripts.SetHomedir,
            WebViewWindowHelperScripts.SetAppVersion,
            WebViewWindowHelperScripts.SetReleaseApiToken,
            WebViewWindowHelperScripts.SetSignatureSecret,
            WebViewWindowHelperScripts.SetOSArch,
            WebViewWindowHelperScripts.SetOSName,
            WebViewWindowHelperScripts.SetOSVersion,
            WebViewWindowHelperScripts.SetIsWindows10,
            WebViewWindowHelperScripts.SetUseWebSocketForTransport
        };
        // Sentry configuration is only injected when the window navigates to a root URI, and it
        // includes the browser version string.
        if (_options.RootUri is not null)
        {
            scripts.Add(WebViewWindowHelperScripts.SetSentryConfiguration(coreWebView.Environment.BrowserVersionString));
        }

        // Exposes the window's WebViewLog object to page script under the logger name.
        coreWebView.AddHostObjectToScript(WebViewWindowHelperScripts.LoggerObjectName, this._log);


        // Every window except the AI window gets the script that disables drag and drop.
        if (Identifier != WebViewIdentifier.Ai)
        {
            scripts.Add(WebViewWindowHelperScripts.DisableDragAndDrop);
        }

        // The HUD gets the resizer object and a script that overrides resizeTo, so page resize
        // requests go to the resizer.
        if (Identifier == WebViewIdentifier.Hud)
        {
            coreWebView.AddHostObjectToScript(WebViewWindowHelperScripts.ResizerObjectName,
                this._webViewResizer);
            scripts.Add(WebViewWindowHelperScripts.OverrideResizeTo);
        }

        if (!WebViewDebugOptions.EnableDownloads)
        {
            coreWebView.DownloadStarting += (_, e) =>
            {
                e.Handled = true;
            };
        }

        if (!WebViewDebugOptions.EnableBrowserBuiltInHotkeys)
        {
            scripts.Add(WebViewWindowHelperScripts.DisablePrinting);
        }

        // Each registration is awaited in list order, so the scripts run in that order on every
        // new document.
        if (scripts.Count != 0)
        {
            foreach (var script in scripts)
            {
                await coreWebView.AddScriptToExecuteOnDocumentCreatedAsync(script);
            }
        }

        // Registered on its own so its id can be kept and the script removed once the frontend is
        // ready.
        if (_loadTracingMetadata is not null)
        {
            var scriptId = await coreWebView.AddScriptToExecuteOnDocumentCreatedAsync(
                WebViewWindowHelperScripts.SetLoadTracingMetadata(_loadTracingMetadata)
            );
            _loadTracingScriptIdentifier = scriptId;
        }

        if (WebViewDebugOptions.OpenDevToolsOnStart)
        {
            coreWebView.OpenDevToolsWindow();
        }

        coreWebView.ServerCertificateErrorDetected += webViewWindowWebView_ServerCertificateErrorDetected;
        coreWebView.ClientCertificateRequested += webViewWindowWebView_ClientCertificateRequested;

        Log.Information("v{BrowserVersion} initialization completed on webview {Identifier}", coreWebView.Environment.BrowserVersionString, Identifier.ToString());

        // The source is set only after all scripts are registered, so they run on the first
        // document.
        if (_options.RootUri is { } rootUri)
        {
            _webView.Source = rootUri;
        }

        coreWebView.WindowCloseRequested += CoreWebView_WindowCloseRequested;
        coreWebView.NewWindowRequested += CoreWebView_NewWindowRequested;
        coreWebView.NavigationStarting += CoreWebView_NavigationStarting;
    }

    /// <summary>
    /// A window.close() from the page closes this window, which OnClosing may turn into a hide for
    /// cached windows.
    /// </summary>
    protected void CoreWebView_WindowCloseRequested(object? sender, object e)
    {
        Close();
    }

    /// <summary>
    /// Unregistering only affects documents created later, so the current page's window.sentry.load
    /// is also cleared by script; failures there are logged.
    /// </summary>
    private void RemoveLoadTracingMetadata()
    {
        if (_loadTracingScriptIdentifier is null)
        {
            return;
        }

        _webView.CoreWebView2.RemoveScriptToExecuteOnDocumentCreated(_loadTracingScriptIdentifier);
        _ = _webView.Dispatcher.BeginInvoke(async () =>
        {
            try
            {
                await _webView.CoreWebView2!.ExecuteScriptAsync("window.sentry.load = undefined;");
            }
            catch (Exception exn)
            {
                Log.Error(exn, "Failed to remove load tracing metadata from window");
            }
        });
    }

    /// <summary>
    /// Must be called on the UI thread; waits for the frontend-ready signal before going through
    /// the bridge.
    /// </summary>
    public async Task<TOutput?> SendIPCRequest<TOutput>(string method, object? input)
    {
        Assert.OnUIThread();
        await _frontendReadyTcs.Task;

        return await _bridge.SendRequestAsync<TOutput>(method, input);
    }

    public async Task SendForwardedIPCNotification(string encodedNotification)
    {
        Assert.OnUIThread();
        await _frontendReadyTcs.Task;

        _bridge.SendForwardedIPCNotification(encodedNotification);
    }

    public async Task<IPC.Payload.RawJson> SendForwardedIPCRequest(string id, string encodedRequest)
    {
        Assert.OnUIThread();
        await _frontendReadyTcs.Task;

        return await _bridge.SendForwardedIPCRequest(id, encodedRequest);
    }

    /// <summary>
    /// Any navigation outside file URIs and about:blank is cancelled; http and https links open
    /// through the shell, other schemes are only logged. A URI that cannot be parsed throws in the
    /// Uri constructor, is logged, and the navigation is not cancelled.
    /// </summary>
    private void CoreWebView_NavigationStarting(object? sender, CoreWebView2NavigationStartingEventArgs e)
    {
        try
        {
            var uri = new Uri(e.Uri);
            if (uri.Scheme != "file" && !e.Uri.StartsWith("about:blank"))
            {
                if (IsWebLink(uri))
                {
                    NativeMethods.ShellExecute(e.Uri, null, NativeMethods.ShellExecuteOp.open);
                }
                else
                {
                    Log.Warning("Not opening link with scheme {Scheme} from webview {Identifier}", uri.Scheme, Identifier.ToString());
                }
                e.Cancel = true;
            }
        }
        catch (Exception exn)
        {
            Log.Error(exn, "Couldn't parse Uri in NavigationStarting on webview {Identifier}", Identifier.ToString());
        }
    }

    /// <summary>
    /// about:blank opens a child HUD window and, using a deferral so WebView2 waits, hands its
    /// CoreWebView2 to the request; when that window fails, NewWindow stays unset. http and https
    /// links open through the shell; anything else is logged.
    /// </summary>
    private async void CoreWebView_NewWindowRequested(object? sender, CoreWebView2NewWindowRequestedEventArgs e)
    {
        if (e.Handled) return;

        e.Handled = true;
        if (e.Uri.StartsWith("about:blank"))
        {
            var deferral = e.GetDeferral();
            var window = await OpenChildHUDWindow(new Uri(e.Uri));
            if (window is not null) e.NewWindow = window._webView.CoreWebView2;
            deferral.Complete();
        }
        else if (Uri.TryCreate(e.Uri, UriKind.Absolute, out var uri) && IsWebLink(uri))
        {
            NativeMethods.ShellExecute(e.Uri, null, NativeMethods.ShellExecuteOp.open);
        }
        else
        {
            Log.Warning("Not opening new window link from webview {Identifier}", Identifier.ToString());
        }
    }

    /// <summary>
    /// True only for absolute http or https URIs; mailto and other schemes return false.
    /// </summary>
    private static bool IsWebLink(Uri uri) =>
        uri.IsAbsoluteUri
        && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);

    /// <summary>
    /// Only a relaunch of the legacy backend after a failure matters here; the fresh config goes to
    /// the page when a bridge exists, otherwise the page is reloaded.
    /// </summary>
    private async void OnBackendLaunched(object sender, IBackendLaunchedEventArgs e)
    {
        if (!e.IsRelaunchAfterFailure || !e.IsLegacyBackend) return;

        var oldConfig = await App.Current.GetNodeConfig();
        var newConfig = oldConfig;
        await Dispatcher.InvokeAsyncFlatten(async () =>
        {
            if (_bridge is not null)
            {
                await Client.General.UpdateConfig(
                    new Client.General.UpdateConfigInput(newConfig.nodePort, newConfig.webViewClientAuthToken),
                    Identifier.ToWebViewIdentifier()
                );
            }
            else
            {
                _webView.Reload();
            }
        });
    }

    /// <summary>
    /// Alt+F4 hides instead of closing; Ctrl+W hides a cached window and closes any other;
    /// Ctrl+comma toggles settings except inside the settings window; Escape hides when the options
    /// allow. Modifiers must match exactly, so Ctrl+Shift+W does nothing here.
    /// </summary>
    private void WebView_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.F4 && Keyboard.Modifiers == ModifierKeys.Alt)
        {
            e.Handled = true;
            HideWindow();
        }
        else if (e.Key == Key.W && Keyboard.Modifiers == ModifierKeys.Control)
        {
            e.Handled = true;

            if (_options.CachedWebView)
            {
                HideWindow();
            }
            else
            {
                Close();
            }
        }
        else if (e.Key == Key.OemComma
                 && Keyboard.Modifiers == ModifierKeys.Control
                 && e.InputSource.RootVisual is not SettingsWebViewWindow)
        {
            e.Handled = true;
            _ = Application.Current.Dispatcher.InvokeAsync(() => App.Current.ToggleSettingsWindow());
        }
        else if (e.Key == Key.Escape && _options.HideOnEscape)
        {
            e.Handled = true;
            HideWindow();
        }
    }

    /// <summary>
    /// Subscribes to theme changes, hides, sets blur and rounded corners, then starts WebView2
    /// creation with the app's shared environment.
    /// </summary>
    private async void WebViewWindow_Loaded(object sender, RoutedEventArgs e)
    {
        App.Current.SystemThemeWatcher.Changed += SystemThemeWatcher_Changed;

        // Make sure the window is hidden right from the get go
        HideWindow();

        NativeMethods.ToggleBlur(this, true);
        NativeMethods.ToggleRoundedCornersForCurrentMonitor(this, roundedCorners: true);

        _webView.NavigationCompleted += webViewWindowWebView_NavigationCompleted;
        // The initialization handler returns a Task, so it is wrapped in an async lambda; it is
        // attached before EnsureCoreWebView2Async so its completion event is not missed.
        _webView.CoreWebView2InitializationCompleted += async (s, args)
            => await webViewWindowWebView_CoreWebView2InitializationCompleted(s, args);

        await _webView.EnsureCoreWebView2Async(App.Current.WebView2Env.Environment);

        NativeMethods.RefreshShadowForLayeredWindow(this, Identifier);
    }

    /// <summary>
    /// Theme events can arrive off the UI thread, so the update runs synchronously on the
    /// dispatcher, and only when the window follows the system theme.
    /// </summary>
    private void SystemThemeWatcher_Changed(object? sender, ThemeChangedEventArgs e)
    {
        Application.Current.Dispatcher.Invoke(() =>
        {
            if (Appearance == WebViewWindowAppearance.Auto)
            {
                UpdateWPFUITheme(e.IsDarkMode);
            }
        });
    }

    /// <summary>
    /// Called once the frontend reports it is ready; it completes the ready task and drops the
    /// load-tracing script.
    /// </summary>
    internal virtual void Ready()
    {
        _frontendReadyTcs.TrySetResult(true);
        RemoveLoadTracingMetadata();
    }

    /// <summary>
    /// Reads the private base instance, then its controller property, by reflection; each missing
    /// step is logged and returns null.
    /// </summary>
    internal CoreWebView2Controller? GetCoreWebView2Controller()
    {
        if (webView2BaseFieldInfo is null)
        {
            Log.Warning("Could not find webview2Base");
            return null;
        }

        var webView2Base = webView2BaseFieldInfo.GetValue(_webView);
        if (webView2Base is null)
        {
            Log.Warning("Could not get webview2Base from webview {Identifier}", Identifier);
            return null;
        }

        if (coreWebView2ControllerPropertyInfo is null)
        {
            Log.Warning("Could not find CoreWebView2Controller property on webview2Base");
            return null;
        }

        var coreWebView2Controller = coreWebView2ControllerPropertyInfo.GetValue(webView2Base);
        return coreWebView2Controller as CoreWebView2Controller;
    }

    internal virtual void PositionWindowOnTargetMonitor()
    {
        ResizeWebViewWindow();
    }

    /// <summary>
    /// Fits the window to its monitor's work area while keeping its position. Example: a view model
    /// size of 800x600 at scale 1.5 gives 1200x900; on a 1920x1040 work area that stays 1200x900,
    /// while on a 1280x720 one the height is capped to 720. SetWindowPos runs only when the size
    /// differs, and the caller name is only for the log.
    /// </summary>
    private void ResizeWebViewWindow([System.Runtime.CompilerServices.CallerMemberName] string? caller = null)
    {
        var hwnd = new HWND(new WindowInteropHelper(this).EnsureHandle());
        var targetMonitor = PInvoke.MonitorFromWindow(hwnd, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST);
        if (targetMonitor == HMONITOR.Null)
        {
            Log.Error("Failed to get target monitor for {Identifier} positioning", Identifier);
            return;
        }

        var monitorInfo = new MONITORINFO
        {
            cbSize = (uint)Marshal.SizeOf<MONITORINFO>()
        };

        if (!PInvoke.GetMonitorInfo(targetMonitor, ref monitorInfo))
        {
            Log.Error("Failed to get monitor info for {Identifier} positioning", Identifier);
            return;
        }

        if (!NativeMethods.GetWindowRect(hwnd, out var windowLocation))
        {
            return;
        }

        // Scale factor reported for the target monitor; it converts the WPF size to device pixels.
        double scale = NativeMethods.GetCombinedScaleForMonitor(targetMonitor);
        int width = (int)Math.Round(Size.Width * scale);
        int height = (int)Math.Round(Size.Height * scale);

        var sizeOnTargetMonitor = new System.Drawing.Size(
            Math.Min(width, monitorInfo.rcWork.Width),
            Math.Min(height, monitorInfo.rcWork.Height)
        );

        if (sizeOnTargetMonitor != windowLocation.Size)
        {
            PInvoke.SetWindowPos(
                hwnd,
                HWND.Null,
                windowLocation.Location.X,
                windowLocation.Location.Y,
                sizeOnTargetMonitor.Width,
                sizeOnTargetMonitor.Height,
                SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE
            );

            Log.Information(
                "WebView {Identifier} resized to {SizeOnTargetMonitor} for combined scale {CombinedScale}. Caller: {Caller}",
                Identifier, sizeOnTargetMonitor, scale, caller);
        }
    }

    /// <summary>
    /// Always repositions first, even during another activation. It then removes transparency if
    /// needed, shows the WebView's native window and synchronously shows, activates and focuses
    /// this window on the dispatcher, clearing _isActivating only at the end of that block.
    /// </summary>
    internal void ShowWindow()
    {
        PositionWindowOnTargetMonitor();

        if (_isActivating)
        {
            return;
        }

        _isActivating = true;

        if (IsTransparentlyHidden)
        {
            NativeMethods.RemoveWindowTransparency(new HWND(new WindowInteropHelper(this).Handle));
            IsTransparentlyHidden = false;
        }

        PInvoke.ShowWindow(new HWND(_webView.Handle), SHOW_WINDOW_CMD.SW_SHOWNORMAL);

        App.Current.Dispatcher.Invoke(() =>
        {
            Show();
            Activate();
            NativeContext.ForceActivateWindow(new WindowInteropHelper(this).Handle);
            _webView.Focus();

            // This calculates internal state of WebView for correct rendering on first visible frame hopefully.
            // See https://github.com/MicrosoftEdge/WebView2Feedback/issues/4807#issuecomment-2637255417
            if (!_usedWorkaroundForLegacyWebView2)
            {
                // Run once per display or DPI change, not on every show; ResetWorkaroundFlag
                // clears the flag.
                _webView.UpdateWindowPos();
                _usedWorkaroundForLegacyWebView2 = true;
            }

            // The controller comes through reflection, so a null result is only logged and the
            // rasterization scale stays as it was.
            if (GetCoreWebView2Controller() is not { } controller)
            {
                Log.Warning("Could not get CoreWebView2Controller to set RasterizationScale on webview {Identifier}", Identifier);
            }
            else
            {
                // Ensure RasterizationScale is consistent with current DPI
                controller.RasterizationScale = NativeMethods.GetCombinedScaleForWindow(this);
            }

            NativeMethods.RefreshShadowForLayeredWindow(this, Identifier);
            _isActivating = false;
        });

        NotifyVisibilityChange(true);
    }

    /// <summary>
    /// Does nothing while activating or when already effectively hidden. The main window is made
    /// transparent and click-through, so WPF still treats it as visible; other windows are really
    /// hidden.
    /// </summary>
    public void HideWindow()
    {
        if (_isActivating || !IsEffectivelyVisible)
        {
            return;
        }

        if (Identifier == WebViewIdentifier.Main)
        {
            HideWindowTransparent();
        }
        else
        {
            HideWindowTraditional();
        }

        NotifyVisibilityChange(false);
    }

    /// <summary>
    /// Leaves the window shown for WPF but transparent and click-through, and raises
    /// IsTransparentlyHiddenChanged.
    /// </summary>
    private void HideWindowTransparent()
    {
        NativeMethods.MakeWindowTransparentAndClickThrough(new HWND(new WindowInteropHelper(this).Handle));
        IsTransparentlyHidden = true;
    }

    /// <summary>
    /// Hides the native window directly, then through WPF on the dispatcher, so WPF's IsVisible
    /// also becomes false.
    /// </summary>
    private void HideWindowTraditional()
    {
        PInvoke.ShowWindow(new HWND(new WindowInteropHelper(this).Handle), SHOW_WINDOW_CMD.SW_HIDE);
        App.Current.Dispatcher.Invoke(() => Hide());
    }

    /// <summary>
    /// Posted to the dispatcher without waiting; nothing is sent for the HUD or before CoreWebView2
    /// exists.
    /// </summary>
    private void NotifyVisibilityChange(bool isVisible)
    {
        if (Identifier == WebViewIdentifier.Hud)
        {
            return;
        }

        _ = App.Current.Dispatcher.InvokeAsync(async () =>
        {
            if (_webView.CoreWebView2 is not null)
            {
                await Client.General.UpdateWindowVisibility(
                    new Client.General.UpdateWindowVisibilityInput(isVisible),
                    Identifier.ToWebViewIdentifier()
                );
                await Client.System.UpdateWindowVisibility(
                    new Client.System.UpdateWindowVisibilityInput(Identifier.ToWebViewIdentifier().ToString().ToLower(),
                        isVisible)
                );
            }
        });
    }

    /// <summary>
    /// The default returns an empty scope; subclasses can override it to hold off dismissal until
    /// the returned scope ends.
    /// </summary>
    internal virtual OnScopeExit PauseDismissal() => OnScopeExit.Empty;

    protected void ResetWorkaroundFlag()
    {
        _usedWorkaroundForLegacyWebView2 = false;
    }

    #region Recording events

    /// <summary>
    /// Keyboard sequences from NativeContext are forwarded to the page only while this is true.
    /// </summary>
    protected bool RecordingModeEnabled { get; set; } = false;

    private void SubscribeToHotkeyRecordingEvents()
    {
        NativeContext.OnRecordingEvent += NativeContext_OnRecordingEvent;
    }

    private void UnsubscribeFromHotkeyRecordingEvents()
    {
        RecordingModeEnabled = false;
        NativeContext.OnRecordingEvent -= NativeContext_OnRecordingEvent;
    }

    /// <summary>
    /// Each sequence is sent on the thread pool, so the native callback does not wait on IPC; send
    /// failures are logged.
    /// </summary>
    private void NativeContext_OnRecordingEvent(string keyboardSequence)
    {
        if (!RecordingModeEnabled)
        {
            return;
        }

        Task.Run(async () =>
        {
            try
            {
                await Client.General.EmitKeyboardEvent(
                    new Client.General.EmitKeyboardEventInput(keyboardSequence),
                    Identifier.ToWebViewIdentifier()
                );
            }
            catch (Exception e)
            {
                Log.Error(e, "Couldn't send recording event on webview {Identifier}", Identifier.ToString());
            }
        });
    }

    /// <summary>
    /// Sets the flag before starting or stopping native recording; the negation of suppress is
    /// passed to StartRecordingMode.
    /// </summary>
    internal void ToggleRecordingMode(bool enabled, bool suppress)
    {
        RecordingModeEnabled = enabled;

        if (enabled)
        {
            NativeContext.StartRecordingMode(!suppress);
        }
        else
        {
            NativeContext.StopRecordingMode();
        }
    }

    /// <summary>
    /// Shows then hides the new HUD window so its native window exists and its Loaded handler
    /// starts WebView2 setup, then waits for initialization without showing it. Any exception is
    /// logged and returns null.
    /// </summary>
    protected async Task<WebViewWindow?> OpenChildHUDWindow(Uri uri)
    {
        try
        {
            var window = new HUDWindow(
                new HUDWindow.Parameters(uri),
                parentWindow: this
            );
            window.Show();
            window.HideWindow();

            await window.WaitForInitializationAsync(showWhenReady: false);

            return window;
        }
        catch (Exception e)
        {
            Log.Error(e, "Couldn't open HUD window '{Url}'", uri.OriginalString);
            return null;
        }
    }

    protected virtual void BeforePerformActionUnfocused()
    {
        _suppressFocusReporting = true;
    }

    protected virtual void AfterPerformActionUnfocused()
    {
        _suppressFocusReporting = false;
    }

    /// <summary>
    /// Wraps the Action in a Func returning 0 and keeps only the success flag.
    /// </summary>
    internal async Task<bool> PerformActionUnfocused(Action action, bool skipOnFail = true) =>
        (await PerformActionUnfocused(() => { action(); return 0; }, skipOnFail)).success;
    /// <summary>
    /// Under the static lock: records the window to return to (this window if it has focus, else
    /// the current foreground window), activates the last foreground window, yields so the message
    /// pump handles that, runs the action, restores focus and yields again. Without a known
    /// previous window it returns (false, default) when skipOnFail is true. Exceptions from the
    /// action are rethrown with their original stack only after focus is restored and reporting
    /// re-enabled.
    /// </summary>
    internal async Task<(bool success, T? result)> PerformActionUnfocused<T>(Func<T> action, bool skipOnFail = true)
    {
        Assert.OnUIThread();
        await _actionLock.WaitAsync();
        try
        {
            T? result = default;
            var hwnd = this.IsFocused
                ? (HWND)new WindowInteropHelper(this).EnsureHandle()
                : PInvoke.GetForegroundWindow();
            var lastForegroundWindow = NativeContext.GetLastForegroundWindow();
            if (!lastForegroundWindow.HasValue)
            {
                // When skipOnFail is false and no previous foreground window is known, execution
                // carries on and the action runs without switching focus away first.
                if (skipOnFail) return (false, result);
            }

            BeforePerformActionUnfocused();

            if (lastForegroundWindow.HasValue) NativeContext.ForceActivateWindow(lastForegroundWindow.Value);
            // Wait until message pump initially receives our `lastForegroundWindow` request, then proceed
            await Task.Yield();

            var exception = null as Exception;
            try { result = action(); } catch (Exception e) { exception = e; }

            NativeContext.ForceActivateWindow(hwnd.Value);
            await Task.Yield();

            AfterPerformActionUnfocused();
            if (exception != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception).Throw();
            }
            return (true, result);
        }
        finally
        {
            _actionLock.Release();
        }
    }

    /// <summary>
    /// When set by a subclass, this theme overrides both the Appearance setting and the system dark
    /// mode.
    /// </summary>
    protected virtual ApplicationTheme? WindowTheme { get; set; }
    /// <summary>
    /// Auto follows the system dark mode, Dark and Light force the theme; the field is updated and
    /// OnAppearanceChanged called only when the value actually changes.
    /// </summary>
    internal WebViewWindowAppearance Appearance
    {
        get => _appearance;
        set
        {
            if (value == _appearance)
            {
                Log.Information("WebViewWindowAppearance unchanged: {Appearance} on webview {Identifier}", value, Identifier.ToString());
                return;
            }

            if (value == WebViewWindowAppearance.Auto)
            {
                Log.Information("WebViewWindowAppearance.Auto, system darkMode={Mode} on webview {Identifier}", App.Current.SystemThemeWatcher.IsDarkMode, Identifier.ToString());
                UpdateWPFUITheme(App.Current.SystemThemeWatcher.IsDarkMode);
            }
            else
            {
                Log.Information("WebViewWindowAppearance.{Appearance}", value);
                UpdateWPFUITheme(darkMode: value == WebViewWindowAppearance.Dark);
            }
            _appearance = value;
            OnAppearanceChanged();
        }
    }

    /// <summary>
    /// Applies the theme again from WindowTheme, or else from Appearance and the system setting.
    /// </summary>
    protected internal void UpdateWPFUITheme()
    {
        UpdateWPFUITheme(Appearance == WebViewWindowAppearance.Auto ? App.Current.SystemThemeWatcher.IsDarkMode : Appearance == WebViewWindowAppearance.Dark);
    }

    /// <summary>
    /// Resolves the theme (WindowTheme wins over darkMode) and applies it on the UI thread, either
    /// directly or through a synchronous dispatcher call.
    /// </summary>
    protected internal void UpdateWPFUITheme(bool darkMode)
    {
        Log.Information("UpdateWPFUITheme, darkMode={Mode} WindowTheme={WindowTheme}. Current window: {WindowType} on webview {Identifier}", darkMode, WindowTheme, this.GetType().FullName, Identifier.ToString());

        var theme = WindowTheme ?? (darkMode ? ApplicationTheme.Dark : ApplicationTheme.Light);
        Log.Information("UpdateWPFUITheme, theme={Theme} on webview {Identifier}", theme, Identifier.ToString());
        // Derived from the resolved theme, so a WindowTheme override also sets the page's
        // preferred color scheme.
        var colorScheme = theme == ApplicationTheme.Dark ? CoreWebView2PreferredColorScheme.Dark : CoreWebView2PreferredColorScheme.Light;

        if (App.IsOnUIThread)
        {
            UpdateWPFUI();
        }
        else
        {
            App.Current.Dispatcher.Invoke(UpdateWPFUI);
        }

        void UpdateWPFUI()
        {
            // Apply runs while UiApplication has no main window, and the previous main window is
            // restored afterwards.
            var original = UiApplication.Current.MainWindow;
            UiApplication.Current.MainWindow = null;
            ApplicationThemeManager.Apply(theme, WindowBackdropType.None, true);
            UiApplication.Current.MainWindow = original;
            // Before CoreWebView2 exists only the WPF theme changes; a failing profile update is
            // logged as a warning.
            if (_webView != null && _webView.CoreWebView2 != null)
            {
                try
                {
                    _webView.CoreWebView2.Profile.PreferredColorScheme = colorScheme;
                }
                catch (Exception e)
                {
                    Log.Warning(e, "Couldn't update theme");
                }
            }
        }
    }

    protected virtual void OnAppearanceChanged()
    {
    }

    #endregion

    #region Dragging

    /// <summary>
    /// Moves the window by the pointer delta, converted from device pixels to WPF units. Example: a
    /// 30-pixel move at scale 1.5 adds 20 to Left. A single step of more than 1 unit on either axis
    /// marks a real drag.
    /// </summary>
    private void OnMouseMoveDrag(object sender, MouseEventArgs e)
    {
        if (!isDragging) return;

        var position = this.PointToScreen(Mouse.GetPosition(this));
        var diff = Point.Subtract(position, lastPosition);
        diff /= NativeMethods.GetCombinedScaleForWindow(this);
        didReallyDrag |= Math.Abs(diff.X) > 1 || Math.Abs(diff.Y) > 1;
        Left += diff.X;
        Top += diff.Y;
        lastPosition = position;
    }

    /// <summary>
    /// Ends the drag: releases WPF capture, gives capture back to the window that held it before
    /// and posts it a button-up, then releases capture and unsubscribes. WindowDragFinished runs
    /// only if the window really moved.
    /// </summary>
    private void OnMouseUpDrag(object sender, MouseEventArgs e)
    {
        ReleaseMouseCapture();
        PInvoke.SetCapture(_capture);
        PInvoke.PostMessage(_capture, WM_LBUTTONUP, default, IntPtr.Zero);
        isDragging = false;
        MouseMove -= OnMouseMoveDrag;
        MouseUp -= OnMouseUpDrag;
        PInvoke.ReleaseCapture();
        _capture = default;
        if (didReallyDrag)
        {
            WindowDragFinished();
            didReallyDrag = false;
        }
    }

    /// <summary>
    /// After a drag the window is re-fitted to the monitor it landed on.
    /// </summary>
    protected virtual void WindowDragFinished()
    {
        ResizeWebViewWindow();
    }

    /// <summary>
    /// Must run on the UI thread and is ignored while a drag is under way. The current capture
    /// holder is saved only when none is saved yet, then capture moves to this window and the start
    /// position is recorded in screen coordinates.
    /// </summary>
    internal void StartDrag()
    {
        Assert.OnUIThread();
        if (isDragging) return;

        MouseMove += OnMouseMoveDrag;
        MouseUp += OnMouseUpDrag;

        if (_capture.IsNull) _capture = PInvoke.GetCapture();

        PInvoke.ReleaseCapture();
        CaptureMouse();
        lastPosition = this.PointToScreen(Mouse.GetPosition(this));
        isDragging = true;
    }

    #endregion

    /// <summary>
    /// True between StartDrag and the next mouse-up.
    /// </summary>
    private bool isDragging = false;
    /// <summary>
    /// Pointer position in screen pixels at the previous move; each move measures its delta from
    /// here.
    /// </summary>
    private Point lastPosition;
    /// <summary>
    /// Set once any move step exceeds 1 unit; it decides whether WindowDragFinished runs on
    /// mouse-up.
    /// </summary>
    private bool didReallyDrag = false;
    /// <summary>
    /// Window that held mouse capture before the drag; it gets capture and a button-up back on
    /// release, then the field is reset.
    /// </summary>
    private HWND _capture = default;
}
