/*
 * Runs the desktop process. Main prepares paths and logging, forwards a deep link or a
 * bring-to-front request to an already running instance over a named pipe, and holds a per-flavour
 * mutex so only one instance continues. It then creates the WebView2 environment and runs App
 * inside a NativeContext scope. The constructor picks the storage and the backend, hooks one-shot
 * Backend.Launched handlers that apply settings on the UI dispatcher, and starts an authentication
 * check. OnStartup uses that check to choose between the main window and onboarding. The window
 * toggles keep one instance per kind and clear the field when that window closes.
 */
namespace Brireno;

using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Brireno.HostAPI;
using Brireno.HostAPI.AppDiscovery;
using Brireno.HostAPI.ClipboardHistory;
using static Brireno.IPC.Client;
using CsBindgen;
using Windows.ApplicationModel;
using Windows.UI.StartScreen;
using SerilogDependency = Serilog;

// Declared outside App (a WPF Application) so that the handler registry and JsonContext can load it
// where WPF is absent (the tests).
internal sealed record NodeConfig(int nodePort, string webViewClientAuthToken);

public partial class App {
    /// <summary>
    /// GetName().Version may be null despite the null-forgiving operator; the next line still falls
    /// back to "&lt;unknown&gt;" in that case.
    /// </summary>
    private static readonly Version _version = global::System.Reflection.Assembly.GetExecutingAssembly().GetName().Version!;
    internal static readonly string Version = _version?.ToString() ?? "<unknown>";
    /// <summary>
    /// Combines version and build flavour; used to tag the start, OnExit and exit log lines.
    /// </summary>
    private static readonly string _brirenoAppTitle = $"Brireno v{Version} {Flavour.Current}";
    /// <summary>
    /// Only Arm64 maps to "arm64"; every other process architecture reports "x64".
    /// </summary>
    internal static readonly string Arch = RuntimeInformation.ProcessArchitecture == Architecture.Arm64
        ? "arm64"
        : "x64";
    /// <summary>
    /// Reads the global logger on every access, so it reflects the reassignment in Main that adds
    /// the "host" SourceContext.
    /// </summary>
    internal static SerilogDependency.ILogger log => SerilogDependency.Log.Logger;
    /// <summary>
    /// Generated once per process as 32 alphanumeric characters, and handed to the web view client
    /// through NodeConfig.
    /// </summary>
    internal static readonly string WebViewClientAuthToken = Utils.Random.String(Utils.Random.SymbolType.AlphaNumeric, 32);
    /// <summary>
    /// RunContinuationsAsynchronously keeps code awaiting ApplicationDiscoveryCompleted from
    /// running inline on the thread that calls MarkApplicationDiscoveryCompleted.
    /// </summary>
    private static readonly TaskCompletionSource<bool> _applicationDiscoveryCompletedTcs = new(TaskCreationOptions.RunContinuationsAsynchronously);

    /// <summary>
    /// Works only with LegacyBackend, which the constructor picks when forceWebSockets is set; any
    /// other backend throws. It awaits the legacy instance's port and pairs it with the per-process
    /// web view token.
    /// </summary>
    internal async Task<NodeConfig> GetNodeConfig() {
        var nodePort = this.Backend is LegacyBackend legacyBackend
            ? await legacyBackend.Instance.Port
            : throw new Exception("Attempting to get port but we're not running the legacy backend");
        var nodeConfig = new NodeConfig(nodePort, WebViewClientAuthToken);
        return nodeConfig;
    }

    private static async Task StartFrontendDevServerAsync() {
        await Task.CompletedTask;
    }

    /// <summary>
    /// The pipe server is already started by its field initializer; these subscriptions route later
    /// instances' messages to the two handlers below.
    /// </summary>
    private void SetupInterBrirenoPipe() {
        this.InterBrirenoMessageServer.Subscribe<InterBrirenoPipe.BringBrirenoToFront>(OnBringBrirenoToFront);
        this.InterBrirenoMessageServer.Subscribe<InterBrirenoPipe.BrirenoDeepLinkData>(OnBrirenoDeepLinkData);
    }

    private void OnBringBrirenoToFront(InterBrirenoPipe.BringBrirenoToFront front) {
        // Pipe messages are handled off the UI thread, so the window work is queued on the
        // application dispatcher; the returned operation is discarded and not awaited.
        _ = Current.Dispatcher.InvokeAsync(async () => {
            // A user who has not finished onboarding gets the welcome window instead of the main
            // window.
            if (await HasCompletedOnboardingAsync()) {
                await ShowBrireno();
            }
            else {
                await ShowWelcome();
            }
        });
    }

    private void OnBrirenoDeepLinkData(InterBrirenoPipe.BrirenoDeepLinkData cliData) {
        // The deep link is passed to the backend over IPC on the thread pool, so the pipe callback
        // returns at once.
        _ = Task.Run(async () => {
            await Brireno.IPC.Client.System.HandleDeeplink(new Brireno.IPC.Client.System.DeepLinkInput(cliData.Link));
        });
    }

    /// <summary>
    /// Packaged builds only. The list is cleared first, so each launch leaves exactly one
    /// "Diagnostic Mode" entry that starts the app with --diagnostic-mode. Errors are only logged
    /// because the constructor starts this fire-and-forget.
    /// </summary>
    private static async Task SetupJumpList() {
        try {
            if (!Utils.Msix.IsPackaged) return;
            var jumpList = await JumpList.LoadCurrentAsync();
            jumpList.Items.Clear();

            var item = JumpListItem.CreateWithArguments(
                "--diagnostic-mode",
                "Diagnostic Mode"
            );

            item.Description = "Launch with increased logging";
            item.GroupName = "Misc";
            item.Logo = new Uri("ms-appx:///Assets/debug.png");
            jumpList.Items.Add(item);
            await jumpList.SaveAsync();
        }
        catch (Exception e) {
            SerilogDependency.Log.Error(e, "Failed to setup jump list");
        }
    }

    /// <summary>
    /// Fetching waits for Backend.Launched because the settings come from the backend; the handler
    /// removes itself once every global shortcut registers.
    /// </summary>
    internal void FetchGlobalSettingsOnce() {
        Backend.Launched += Node_OnLaunchFetchShortcuts;
    }

    /// <summary>
    /// Starts two independent background jobs: general settings plus hotkeys applied to the main
    /// window, and the clipboard listener state.
    /// </summary>
    private void Node_OnLaunchFetchShortcuts(object? sender, IBackendLaunchedEventArgs e) {
        SerilogDependency.Log.Information("Requesting global shortcuts from node");
        _ = Task.Run(async () => {
            var settings = await Settings.GetGeneralSettings();
            var hotkeys = await Hotkey.GetAll();
            // Both arrays are projected from the same list in the same order, so index i of each
            // describes the same shortcut.
            var newActionIds = hotkeys.hotkeys.Select(hotkey => hotkey.id).ToArray();
            var newHotkeys = hotkeys.hotkeys.Select(hotkey => hotkey.hotkey.ToString()).ToArray();

            // BrirenoWindow asserts the UI thread, so all window updates run through the
            // dispatcher.
            await Dispatcher.InvokeAsync(() => {
                BrirenoWindow.ToggleTrayIcon(settings.showInMenuBar);
                BrirenoWindow.SetWindowPresentationMode(settings.windowPresentationMode);
                BrirenoWindow.SetActivationHotkey(settings.globalHotkey.ToString());
                // With followSystemAppearance on, the window follows the system as Auto. Otherwise
                // it is fixed to the current system theme; for example, a dark system with the
                // flag off gives Dark.
                BrirenoWindow.Appearance = settings.followSystemAppearance ? WebViewWindowAppearance.Auto : Current.SystemThemeWatcher.IsDarkMode ? WebViewWindowAppearance.Dark : WebViewWindowAppearance.Light;
                // The handler unsubscribes only when all shortcuts register, so a failure leaves
                // it attached for the next Launched event. The exception faults the background
                // task and skips LogStartupTaskState for that attempt.
                if (BrirenoWindow.RegisterGlobalKeyboardShortcuts(newActionIds, newHotkeys)) {
                    Backend.Launched -= Node_OnLaunchFetchShortcuts;
                }
                else {
                    throw new Exception("Couldn't register all global shortcuts");
                }
            });

            // Log the startup task state after the UI has settled
            await LogStartupTaskState(settings);
        });

        // Fetch clipboard settings so the NativeContext can emit clipboard-changed events
        _ = Task.Run(async () => {
            try {
                var clipboardSettings =
                    await Settings.GetInternalExtensionSettings(Settings.ExtensionIdentifier.Clipboard);
                // Treat "missing" response as disabled by default (don't create an entry implicitly)
                var shouldEnable = clipboardSettings?.enabled ?? false;
                // NativeContext is assigned in Main after the constructor; while it is null the
                // expression yields false and the failure is logged.
                var result = await Dispatcher.InvokeAsync(() => NativeContext?.SetClipboardListenerEnabled(shouldEnable) ?? false);
                if (!result) {
                    SerilogDependency.Log.Error("Failed to enable/disable clipboard listener");
                }
            }
            catch (Exception e) {
                SerilogDependency.Log.Error(e, "Failed to fetch clipboard settings, clipboard won't be enabled");
            }
        });
    }

    /// <summary>
    /// Packaged builds only: looks up the OS startup task and logs its state next to the
    /// openAtLogin setting. Lookup errors are logged and swallowed.
    /// </summary>
    private static async Task LogStartupTaskState(Settings.GetGeneralSettingsOutput settings) {
        if (!Utils.Msix.IsPackaged)
            return;

        try {
            var startupTask = await StartupTask.GetAsync("LaunchBrirenoOnStartup");
            SerilogDependency.Log.Information("Open at login in settings is: {OpenAtLogin}. Startup task state: {StartupState}",
                settings.openAtLogin, startupTask.State);
        }
        catch (Exception e) {
            SerilogDependency.Log.Error(e, "Error checking startup status");
        }
    }
    /// <summary>
    /// Called synchronously from Main before the instance mutex is taken. If no older package is
    /// found it returns at once. If removal still reports the package as registered, it queries
    /// again, and only a package that is still present triggers the warning box.
    /// </summary>
    private static void UninstallNonStoreBuild() {
        try {
            var digicertPackage = Utils.MsStore.GetInstalledDigicertBrirenoPackage();
            if (digicertPackage == null) {
                SerilogDependency.Log.Debug("No non-MS Store Brireno package found - migration cleanup not needed");
                return;
            }

            SerilogDependency.Log.Information("Detected non-MS Store Brireno build after migration: {PackageFullName}",
                digicertPackage.Id.FullName);

            var packageManager = new Windows.Management.Deployment.PackageManager();

            SerilogDependency.Log.Information(
                "Removing non-MS Store Brireno package with force shutdown: {FamilyName}",
                digicertPackage.Id.FamilyName);

            var removalOperation = packageManager.RemovePackageAsync(digicertPackage.Id.FullName);

            // Blocks Main until removal finishes, so the rest of startup runs after the old
            // package is gone or the attempt has failed.
            var removalResult = removalOperation.AsTask().GetAwaiter().GetResult();

            if (removalResult.IsRegistered) {
                // Double-check if it's really still there
                var stillInstalled = Utils.MsStore.GetInstalledDigicertBrirenoPackage();
                if (stillInstalled != null) {
                    SerilogDependency.Log.Error("Failed to remove non-MS Store Brireno package - it is still registered");

                    MessageBox.Show(
                        $"Please manually uninstall the non-MS Store version of Brireno.\n\n" +
                        $"Otherwise, you'll end up with two Brireno applications at the same time and could corrupt your data!",
                        "Couldn't remove old Brireno version",
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    return;
                }
            }

            SerilogDependency.Log.Information("Successfully removed non-MS Store Brireno");
        }
        catch (Exception ex) {
            SerilogDependency.Log.Error(ex, "Failed to cleanup non-MS Store Brireno package during migration");
        }
    }

    /// <summary>
    /// Uses the same one-shot Launched pattern as FetchGlobalSettingsOnce.
    /// </summary>
    internal void FetchSnippetSettingsOnce() {
        Backend.Launched += Node_OnLaunchFetchSnippetSettings;
    }

    /// <summary>
    /// Snippets are on only when both the extension setting and the auto-expansion config are on. A
    /// missing extension setting counts as on here, while a missing clipboard setting counts as
    /// off; for example, a missing setting with config.enabled false gives disabled.
    /// </summary>
    private void Node_OnLaunchFetchSnippetSettings(object? sender, IBackendLaunchedEventArgs e) {
        SerilogDependency.Log.Information("[Snippets] Requesting snippet settings from node");
        _ = Task.Run(async () => {
            try {
                // First, fetch the extension settings to check if snippets are enabled
                var extensionSettings = await Settings.GetInternalExtensionSettings(Settings.ExtensionIdentifier.Snippets);
                var config = await Snippets.GetAutoExpansionConfig();

                // If the extension setting doesn't exist, it means snippets aren't configured yet
                // Treat missing setting as enabled by default (same as backend does)
                var extensionEnabled = extensionSettings?.enabled ?? true;

                var enabled = extensionEnabled && config.enabled;
                SerilogDependency.Log.Information("[Snippets] Snippet settings fetched: Enabled = {Enabled}, ExtensionEnabled = {ExtensionEnabled}, ConfigEnabled = {ConfigEnabled}",
                    enabled, extensionEnabled, config.enabled);

                await Dispatcher.InvokeAsync(() => {
                    BrirenoWindow.UpdateAutoExpansionConfig(new Snippets.SnippetsAutoExpansionConfig(enabled));
                    BrirenoWindow.RegisterSnippets();
                    // The handler unsubscribes only after the config and registration calls
                    // succeed; an exception before this point leaves it attached, so the next
                    // launch retries.
                    Backend.Launched -= Node_OnLaunchFetchSnippetSettings;
                });
            }
            catch (Exception e) {
                SerilogDependency.Log.Error(e, "[Snippets] Failed to fetch snippet settings, snippets won't be enabled");
            }
        });
    }

    /// <summary>
    /// Runs as a field initializer, before the constructor body. It creates a separate dispatcher
    /// and hands it to app discovery's STACOMDispatcher before App stores it.
    /// </summary>
    private static Dispatcher InitializeSTACOMDispatcher() {
        var disp = StaDispatcher.CreateDispatcher();
        Brireno.HostAPI.AppDiscovery.STACOMDispatcher.Initialize(disp);
        return disp;
    }

    internal static Task ApplicationDiscoveryCompleted => _applicationDiscoveryCompletedTcs.Task;

    /// <summary>
    /// TrySetResult makes repeated calls harmless, since only the first one completes the task.
    /// </summary>
    internal static void MarkApplicationDiscoveryCompleted() {
        _ = _applicationDiscoveryCompletedTcs.TrySetResult(true);
    }

    /// <summary>
    /// ShowBrireno and ToggleSettingsWindow await this; ShowWelcome and ToggleAiChatWindow do not
    /// wait for discovery.
    /// </summary>
    internal static async Task EnsureReadyForUserInteraction() {
        await ApplicationDiscoveryCompleted;
    }

    internal MainWebViewWindow BrirenoWindow {
        get {
            // _brirenoWindow is assigned in OnStartup, so a read before that returns null even
            // though the field is declared non-nullable.
            Utils.Assert.OnUIThread();
            return _brirenoWindow;
        }
    }

    internal readonly Dispatcher STACOMDispatcher = InitializeSTACOMDispatcher();

    /// <summary>
    /// OfType drops the null window slots; for example, with only the main and settings windows
    /// open it yields two windows. Reading BrirenoWindow here also applies its UI-thread assertion.
    /// </summary>
    internal WebViewWindow[] ActiveWindows => new WebViewWindow[] { BrirenoWindow, SettingsWindow, AiChatWindow, WelcomeWindow }.OfType<WebViewWindow>().ToArray();
    internal SystemThemeWatcher SystemThemeWatcher = new();
    internal TextScaleWatcher TextScaleWatcher = new();

    internal static App Current => (App)Application.Current;

    internal readonly WebView2ResourceHandler WebViewCustomResourceHandler = new();

    /// <summary>
    /// Opened during field initialization, before the constructor body adds the message
    /// subscriptions in SetupInterBrirenoPipe.
    /// </summary>
    internal InterBrirenoPipe.Server InterBrirenoMessageServer = InterBrirenoPipe.Server.Start();

    public App(
        bool clearDataStorage,
        bool didRestartByOS,
        bool forceWebSockets,
        bool wasStartedByStartupTask,
        bool enableDiagnosticMode,
        bool wasSilentRestart,
        WebView2Env webView2Env,
        StartupTracer startupTracer
    ) {
        StartupTracer = startupTracer;
        _wasStartedByStartupTask = wasStartedByStartupTask;
        DispatcherUnhandledException += OnDispatcherUnhandledException;
        WebView2Env = webView2Env;

        if (Utils.Msix.IsPackaged) {
            SerilogDependency.Log.Information("Registering for auto restart");
            // Packaged builds register to be restarted with "--operating-system-restart"; OnExit
            // removes this registration only when the exit code is 0.
            global::Windows.Win32.PInvoke.RegisterApplicationRestart("--operating-system-restart", default(Windows.Win32.System.Recovery.REGISTER_APPLICATION_RESTART_FLAGS));
        }

        HostApi = new Provider(WebViewCustomResourceHandler, enableDiagnosticMode);
        this.WebViewCustomResourceHandler.AddResourceProvider(new FileInfoIconProvider());

        // Packaged builds use packaged local app data; unpackaged builds use development storage.
        Data = Utils.Msix.IsPackaged
            ? new PackagedLocalAppDataStorage()
            : new DevelopmentLocalAppDataStorage();

        if (clearDataStorage) {
            Data.Clear();
        }

        // Reading also clears the flag, so only the first start after a Store update is treated as
        // a silent restart.
        var wasFreshlyUpdated = Data.GetAndClearMsStoreJustUpdated();
        _wasSilentRestart = wasSilentRestart || wasFreshlyUpdated;

        // Picks the first reason that applies: OS restart, then startup task, then silent restart.
        // For example, a startup-task launch right after an update logs " - startup task".
        SerilogDependency.Log.Information("{Title} started on {OsInfo}{Reason}",
          _brirenoAppTitle,
          Utils.Environment.FullOsInfo,
          didRestartByOS
            ? " - detected auto restart"
            : wasStartedByStartupTask
              ? " - startup task"
              : _wasSilentRestart
                ? " - silent restart after update"
                : string.Empty);

        AnonymousUserId = Data.GetAnonymousUserId();
        Logging.SetAnonymousUserId(AnonymousUserId);
        SerilogDependency.Log.Information("Anonymous user id: {AnonymousUserId}", AnonymousUserId);

        // forceWebSockets selects LegacyBackend, the only backend GetNodeConfig accepts.
        Backend = forceWebSockets
          ? new LegacyBackend(Data, startupTracer, enableDiagnosticMode)
          : new Backend(Data, startupTracer, enableDiagnosticMode);
        // Both one-shot handlers are attached as soon as the backend object exists, so they can
        // receive its Launched event.
        FetchGlobalSettingsOnce();
        FetchSnippetSettingsOnce();

        // Started on the thread pool now; OnStartup and HasCompletedOnboardingAsync await this
        // same task, so the user lookup runs once per process.
        _isAuthorizedOnStart = Task.Run(UpdateAuthenticationStatusAsync);
        SetupInterBrirenoPipe();

        HostApi.Discover();
        _ = Task.Run(SetupJumpList);
    }

    /// <summary>
    /// Any failure counts as not signed in, so startup falls back to onboarding instead of failing.
    /// </summary>
    private async Task<bool> UpdateAuthenticationStatusAsync() {
        try {
            var user = await Auth.GetUser();
            return user != null;
        }
        catch (Exception ex) {
            SerilogDependency.Log.Error(ex, "Couldn't obtain current user");
        }

        return false;
    }

    /// <summary>
    /// The stored completion flag takes priority; without it, the startup authentication result
    /// decides, so a signed-in user counts as onboarded.
    /// </summary>
    internal async Task<bool> HasCompletedOnboardingAsync() {
      if (Data.Get<OnboardingCompletedKey>(OnboardingCompletedKey.Key)?.IsCompleted ?? false) {
        return true;
      }
      return await _isAuthorizedOnStart;
    }

    /// <summary>
    /// Dispatcher.CurrentDispatcher creates a new dispatcher for a thread that has none, so on a
    /// worker thread this returns false.
    /// </summary>
    public static bool IsOnUIThread => Dispatcher.CurrentDispatcher == Current.Dispatcher;

    /// <summary>
    /// async void: the invisible window is created first and becomes MainWindow, then the main web
    /// view window is shown and the watchers are hooked. Only after that does it await the
    /// onboarding decision.
    /// </summary>
    protected override async void OnStartup(StartupEventArgs e) {
        base.OnStartup(e);

        InvisibleMainWindow = new InvisibleMainWindow();
        this.MainWindow = InvisibleMainWindow;
        InvisibleMainWindow.Show();

        _brirenoWindow = new MainWebViewWindow(StartupTracer?.TracingMetadata);

        this.SystemThemeWatcher.Changed += (_, e) => {
            SerilogDependency.Log.Debug("Theme changed to {Theme}", e.IsDarkMode ? "Dark" : "Light");
            if (NativeContext != null) {
                // The theme is pushed to native code only once NativeContext has been set.
                CsBindgen.NativeMethods.set_system_theme(e.IsDarkMode);
            }
        };

        this.TextScaleWatcher.Changed += (_, e) => {
            // ActiveWindows reads BrirenoWindow, which asserts the UI thread, so the loop always
            // runs on the dispatcher whichever thread raised the event.
            _ = Dispatcher.InvokeAsync(() => {
                SerilogDependency.Log.Information("Text scale factor changed to {TextScaleFactor}, updating all windows", e.TextScaleFactor);
                foreach (var window in this.ActiveWindows) {
                    window.OnTextScaleChanged();
                }
            });
        };

        this._brirenoWindow.Show();

        // When the flag is already stored, the authentication task is not awaited here.
        var skipOnboarding = Data.Get<OnboardingCompletedKey>(OnboardingCompletedKey.Key)?.IsCompleted ?? false;
        var existingUser = false;
        if (!skipOnboarding) {
            // as users can be logged in by default in case they come from v1
            // and we removed the onboarding for v2
            // we check if the user is authenticated and skip the onboarding as it was a
            // logged in v1 user
            existingUser = await this._isAuthorizedOnStart;
            if(existingUser){
              SerilogDependency.Log.Information("User is logged in, skipping onboarding");
              // Persisting the flag lets later launches skip waiting for authentication.
              Data.SetOnboardingCompleted(true);
            }
        }

        if (skipOnboarding || existingUser) {
            // The window is always initialized but shown only for an interactive launch; a
            // startup-task launch or a silent restart initializes it hidden.
            var shouldShowBrireno = !this._wasStartedByStartupTask && !this._wasSilentRestart;
            await this._brirenoWindow.WaitForInitializationAsync(shouldShowBrireno);
        }
        else {
            // The main window initializes hidden in the background while the welcome window is
            // shown.
            _ = Task.Run(() => this._brirenoWindow.WaitForInitializationAsync(false));
            await ShowWelcome();
        }
    }

    protected override void OnExit(ExitEventArgs e) {
        IsShuttingDown = true;
        SerilogDependency.Log.Warning("{Title} OnExit called", _brirenoAppTitle);
        try {
            // Errors are logged and swallowed so the remaining shutdown steps still run.
            NativeContext.GracefulShutdown();
        } catch (Exception exception) {
            SerilogDependency.Log.Warning(exception, "Failed to gracefully shutdown ui-access-helper");
        }

        this.HostApi.AppDiscoveryService.Dispose();

        // Only a zero exit code removes the restart registration; ShowFatalErrorAndExit exits with
        // 1 and so leaves it in place.
        if (Utils.Msix.IsPackaged && e.ApplicationExitCode == 0) {
            SerilogDependency.Log.Information("Unregistering for auto restart");
            global::Windows.Win32.PInvoke.UnregisterApplicationRestart();
        }

        if (this.InvisibleMainWindow?.IsLoaded == true) {
            this.InvisibleMainWindow.Close();
        }

        base.OnExit(e);
        SerilogDependency.Log.Warning("{Title} exited.", _brirenoAppTitle);
    }

    /// <summary>
    /// Setting Handled stops WPF from ending the process on UI-thread exceptions; they are logged
    /// as fatal and execution continues.
    /// </summary>
    internal static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
        SerilogDependency.Log.Fatal(e.Exception, "Unhandled exception occurred on a dispatcher thread");
        e.Handled = true;
    }

    private static void OnAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e) {
        // Serilog's default and post-CloseAndFlush logger is not a Core.Logger, so when logging is
        // unconfigured the exception text is also appended to Fatal.txt in the log folder.
        if (SerilogDependency.Log.Logger is not SerilogDependency.Core.Logger) {
            File.AppendAllText(Path.Combine(Utils.Paths.BrirenoLogs, "Fatal.txt"), e.ExceptionObject?.ToString());
        }

        if (e.ExceptionObject is Exception exception) {
            SerilogDependency.Log.Fatal(exception, "Unhandled exception occurred on AppDomain. IsTerminating: {IsTerminating}", e.IsTerminating);
        }
        else {
            SerilogDependency.Log.Fatal("Unhandled non-exception object thrown on AppDomain: {ExceptionObject}. IsTerminating: {IsTerminating}",
                e.ExceptionObject?.GetType().FullName ?? "null", e.IsTerminating);
        }

        // Flushes only when the runtime is terminating; failures during the flush are swallowed
        // because nothing is left to report them.
        if (e.IsTerminating) {
            try {
                SerilogDependency.Log.CloseAndFlush();
            }
            catch {
            }
        }
    }

    /// <summary>
    /// SetObserved keeps the exception from escalating; faulted fire-and-forget tasks, such as the
    /// settings fetches, are logged here when collected.
    /// </summary>
    private static void TaskScheduler_UnobservedTaskException(object? sender, UnobservedTaskExceptionEventArgs e) {
        SerilogDependency.Log.Fatal(e.Exception, "Unobserved exception occurred");
        e.SetObserved();
    }


    private static bool _isFirstInstance;
    private static Mutex? _singleBrirenoInstanceMutex;

    /// <summary>
    /// Order matters. The deep-link forward exits before the instance mutex is taken, a second
    /// instance exits before WebView2 is created, and NativeContext wraps app.Run so it is disposed
    /// after the message loop ends.
    /// </summary>
    [STAThread]
    public static int Main(string[] args) {
        if (Utils.Msix.IsPackaged) {
            Utils.Msix.FixupWorkingDirectory();
        }
        else {
            return 42;
        }

        Utils.Paths.Initialize();
        Utils.Paths.CreateRequired();


        AppDomain.CurrentDomain.UnhandledException += OnAppDomainUnhandledException;

        var options = new CmdLineOptions(args);

        // The returned disposable lives until Main returns, after app.Run.
        using var _ = Logging.Initialize(Utils.Paths.BrirenoLogs, options.LogLevel, options.LogToConsole);
        SerilogDependency.Log.Logger = SerilogDependency.Log.ForContext("SourceContext", "host");

        // A launch counts as a startup-task launch only when packaged, not an OS restart, and the
        // activation kind is StartupTask.
        var startedByStartupTask = !options.DidRestartByOS && Utils.Msix.IsPackaged && global::Windows.ApplicationModel.AppInstance.GetActivatedEventArgs()?.Kind == global::Windows.ApplicationModel.Activation.ActivationKind.StartupTask;
        var startupTracer = BuildEnvironment.DisableSentry ? null : new StartupTracer(startedByStartupTask);

        TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

        Thread.CurrentThread.Name = "Main";

        if (options.DeepLink != null) {
            // Wait blocks until the link is sent to the running instance, then this process exits
            // with 0.
            InterBrirenoPipe.Client.SendData(new InterBrirenoPipe.BrirenoDeepLinkData(options.DeepLink)).Wait();
            return 0;
        }

        if (Utils.Msix.IsPackaged && Utils.MsStore.IsStoreBuild) {
            // For users of the Microsoft Store version of Brireno on their first update after migration from the signed Digicert build,
            // we check for the presence of the non-MS Store Digicert-signed version, and if it is installed we uninstall it.
            // This way users don't have to manually uninstall the old version when migrating to the Microsoft Store version.
            UninstallNonStoreBuild();
        }

        // The name includes the flavour, so different flavours can run side by side. The mutex is
        // requested as initially owned and kept in a static field for the life of the process.
        _singleBrirenoInstanceMutex = new Mutex(true, $"Brireno{Flavour.Current}InstanceMutex", out _isFirstInstance);

        // A second instance sends bringToFront to the first one and exits. The first instance
        // answers in OnBringBrirenoToFront.
        if (!_isFirstInstance) {
            SerilogDependency.Log.Information("Detected existing Brireno instance -> will send bringToFront and exit.");
            InterBrirenoPipe.Client.SendData(new InterBrirenoPipe.BringBrirenoToFront()).Wait();
            return 0;
        }

        WebView2Env webView2Env;
        try {
            // Created before App, because the constructor takes the environment.
            webView2Env = new WebView2Env();
        }
        catch (WebView2RuntimeNotInstalledException) {
            // Show a simple, friendly message and open browser (no Sentry/spam)
            var result = MessageBox.Show(
                "WebView2 Runtime is required to run Brireno but is not installed on your system.\n\nWould you like to download and install it now?",
                "WebView2 Runtime Not Found",
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning);
            if (result == MessageBoxResult.Yes) {
                // Answering Yes opens the runtime download page in the default handler; either
                // answer exits with 0.
                NativeMethods.ShellExecute("https://go.microsoft.com/fwlink/p/?LinkId=2124703", null, NativeMethods.ShellExecuteOp.open);
            }
            return 0; // Exit gracefully without reporting
        }
        catch (Exception exception) {
            SerilogDependency.Log.Fatal(exception, "Failed to initialize WebView2 environment");
            MessageBox.Show($"Failed to initialize WebView2 environment:\n{exception.Message}", "Brireno: WebView2 Initialization Error", MessageBoxButton.OK, MessageBoxImage.Error);
            return 1; // Exit with error code
        }


        var app = new App(
            clearDataStorage: options.ClearAppDataStorage,
            didRestartByOS: options.DidRestartByOS,
            forceWebSockets: options.ForceWebSockets,
            wasStartedByStartupTask: startedByStartupTask,
            enableDiagnosticMode: options.EnableDiagnosticMode,
            wasSilentRestart: options.WasSilentRestart,
            webView2Env,
            startupTracer);
        // NativeContext is Disposable, and must be disposed before application Shutdown is called
        // This is why we need to have WPF Application.Main() run inside this using.
        using var nativeContext = new NativeContext();
        // Set after construction, so the constructor and code it starts may see a null
        // NativeContext.
        app.NativeContext = nativeContext;
        nativeContext.OnClipboardChanged += ClipboardEntryProducer.ClipboardChangedNotifyNative;
        app.InitializeComponent();
        return app.Run();
    }

    /// <summary>
    /// Waits for app discovery, then returns silently if onboarding is incomplete; otherwise it
    /// shows the window through WaitForInitializationAsync's default argument.
    /// </summary>
    public async Task ShowBrireno() {
        await EnsureReadyForUserInteraction();

        if (!await HasCompletedOnboardingAsync()) {
            return;
        }

        await BrirenoWindow.WaitForInitializationAsync();
    }

    public async Task ToggleAiChatWindow(string? query = null, string? aiModeId = null) {
      // Only a bare toggle hides a foreground window; a call with a query or mode always shows it.
      if (this.AiChatWindow is { IsForeground: true } && query == null && aiModeId == null) {
        this.AiChatWindow.HideWindow();
        return;
      }

      var (window, isNewWindow) = CreateAiChatWindowIfNeeded(query, aiModeId);

      if (query != null || aiModeId != null) {
        // If we are creating a new window, the query or ai mode will have already been set as url parameters, we don't need to tell react to update the UI as it will happen on mount
        if (!isNewWindow) {
          // A new window receives the query and mode through its constructor, so only an existing
          // window needs the backend call.
          await Ai.CreateNewChat(new Ai.CreateNewChatInput(query, aiModeId));
        }
      }

      if (!window.IsEffectivelyVisible) {
        window.ShowWindow();
        await window.WaitForInitializationAsync();
      } else {
        window.Activate();
        window.WindowState = WindowState.Normal;
        // After Activate and restoring the state, the window handle also goes to the native
        // ForceActivateWindow.
        NativeContext.ForceActivateWindow(new WindowInteropHelper(window).Handle);
      }
    }

    /// <summary>
    /// A missing or unloaded window is replaced with a new one that copies the main window's
    /// appearance. Its Closed handler clears the field, so the next call builds a fresh window; the
    /// bool reports whether one was created.
    /// </summary>
    private (AiChatWebViewWindow, bool) CreateAiChatWindowIfNeeded(string? query, string? aiModeId) {
      if (this.AiChatWindow == null || !this.AiChatWindow.IsLoaded) {
        this.AiChatWindow = new AiChatWebViewWindow(query, aiModeId) { Appearance = BrirenoWindow.Appearance };
        this.AiChatWindow.Closed += (_, _) => {
          this.AiChatWindow = null;
        };
        return (this.AiChatWindow, true);
      }

      return (this.AiChatWindow, false);
    }

    /// <summary>
    /// Three outcomes: a hidden window is shown and initialized, a foreground window is hidden, and
    /// a background window is brought forward.
    /// </summary>
    public async Task ToggleSettingsWindow(string? query = null) {
        await EnsureReadyForUserInteraction();
        if (this.SettingsWindow == null || !this.SettingsWindow.IsLoaded) {
            this.SettingsWindow = new SettingsWebViewWindow(query) { Appearance = BrirenoWindow.Appearance };
            this.SettingsWindow.Closed += (_, _) => {
                this.SettingsWindow = null;
            };
        }

        if (!this.SettingsWindow.IsEffectivelyVisible) {
            this.SettingsWindow.ShowWindow();
            await this.SettingsWindow.WaitForInitializationAsync();
        }
        else if (this.SettingsWindow.IsForeground) {
            this.SettingsWindow.HideWindow();
        }
        else {
            this.SettingsWindow.Activate();
            this.SettingsWindow.WindowState = WindowState.Normal;
            NativeContext.ForceActivateWindow(new WindowInteropHelper(this.SettingsWindow).Handle);
        }
    }

    /// <summary>
    /// Unlike the other toggles, this never hides the window; each call refreshes the theme and
    /// forces the window to the foreground.
    /// </summary>
    public async Task ShowWelcome() {
        if (this.WelcomeWindow == null || !this.WelcomeWindow.IsLoaded) {
            this.WelcomeWindow = new WelcomeWebViewWindow { Appearance = BrirenoWindow.Appearance };
            this.WelcomeWindow.Closed += (_, _) => {
                this.WelcomeWindow = null;
            };
        }

        if (!this.WelcomeWindow.IsEffectivelyVisible) {
            this.WelcomeWindow.ShowWindow();
            await this.WelcomeWindow.WaitForInitializationAsync();
        }

        this.WelcomeWindow.UpdateWPFUITheme();
        NativeContext.ForceActivateWindow(new WindowInteropHelper(this.WelcomeWindow).Handle);
        this.WelcomeWindow.Activate();
        this.WelcomeWindow.WindowState = WindowState.Normal;
    }

    internal void ShowFatalErrorAndExit(string errorMessageForUser) {
        // Invoke blocks the caller until the box is dismissed. MainWindow is the invisible window,
        // and Shutdown(1) means OnExit keeps the restart registration.
        Current.Dispatcher.Invoke(() => {
            MessageBox.Show($"{errorMessageForUser}" + $"\n\nBrireno will shutdown.\n\nSee {Utils.Paths.BrirenoLogs} for more details.", "Fatal error", MessageBoxButton.OK, MessageBoxImage.Error);
            this.MainWindow.Close();
            Shutdown(1);
        });
    }

    internal readonly IBackend Backend;
    internal IAppDataStorage Data;
    internal Provider HostApi;
    internal readonly WebView2Env WebView2Env;
    internal readonly string AnonymousUserId;
    /// <summary>
    /// Null until Main assigns it after the constructor.
    /// </summary>
    internal NativeContext? NativeContext;
    internal InvisibleMainWindow? InvisibleMainWindow;
    internal AiChatWebViewWindow? AiChatWindow;
    internal SettingsWebViewWindow? SettingsWindow;
    internal WelcomeWebViewWindow? WelcomeWindow;
    /// <summary>
    /// Assigned in OnStartup; reads through BrirenoWindow before then return null.
    /// </summary>
    private MainWebViewWindow _brirenoWindow = null!;
    internal bool IsShuttingDown;
    private readonly Task<bool> _isAuthorizedOnStart;

    /// <summary>
    /// Returns whether the app was started by the startup task
    /// </summary>
    private readonly bool _wasStartedByStartupTask;
    /// <summary>
    /// True for an explicit silent restart or the first start after a Store update; either keeps
    /// the main window hidden at startup.
    /// </summary>
    private readonly bool _wasSilentRestart;

    internal StartupTracer? StartupTracer;
}
