using System.Windows;
using System.Windows.Input;
using Microsoft.Web.WebView2.Core;
using Brireno.IPC;
using Brireno.ViewModels;
using static Brireno.IPC.Client;
using Serilog;

namespace Brireno;

public partial class AiChatWebViewWindow : WebViewWindow
{
    private static readonly System.Windows.Media.Color DarkThemeColor = System.Windows.Media.Color.FromArgb(225, 28, 28, 28);
    private static readonly System.Windows.Media.Color LightThemeColor = System.Windows.Media.Color.FromArgb(225, 255, 255, 255);

    protected override Microsoft.Web.WebView2.Wpf.WebView2 _webView => webView;
    
    internal AiChatWebViewWindow(string query, string aiModeId)
        : base(IPC.WebViewIdentifier.Ai, query, aiModeId: aiModeId) 
    {
        DataContext = new AiChatViewModel();
        InitializeComponent();
        
        // Set initial title bar color based on current theme
        UpdateTitleBarColor(App.Current.SystemThemeWatcher.IsDarkMode);
        
        // Subscribe to theme changes
        App.Current.SystemThemeWatcher.Changed += SystemThemeWatcher_Changed;
        Activated += WebViewWindow_Activated;
    }

    protected override async Task webViewWindowWebView_CoreWebView2InitializationCompleted(object? sender, CoreWebView2InitializationCompletedEventArgs e)
    {
        _webView.CoreWebView2.NewWindowRequested += (s, args) =>
        {
            if (args.Uri.StartsWith("file://")) // Checking then that uri is file type uri
            {
                args.Handled = true;
                var filePath = new Uri(args.Uri).LocalPath;
                Log.Debug("NewWindowRequested: Handling file path: {FilePath}", filePath);

                // The dispatch runs on the thread pool without being awaited, so the WebView2
                // event handler returns at once; failures are only logged.
                _ = Task.Run(async () => {
                    try
                    {
                        await General.DispatchNativeEvent(General.NativeEvent.DragAndDrop.Drop([filePath]), Identifier.ToWebViewIdentifier());
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Failed to dispatch Drag And Drop event from Ai Chat Window.");
                    }
                });
            }  
        };
        await base.webViewWindowWebView_CoreWebView2InitializationCompleted(sender, e);
    }

    private void SystemThemeWatcher_Changed(object? sender, ThemeChangedEventArgs e)
    {
        // Invoke marshals synchronously onto the UI thread, because the watcher may raise Changed
        // from another thread and the window's Resources belong to its dispatcher.
        App.Current.Dispatcher.Invoke(() =>
        {
            // If the appearance is set to Auto, we should follow system theme updates.
            UpdateTitleBarColor(e.IsDarkMode);
        });
    }

    private void UpdateTitleBarColor(bool isDarkMode)
    {
        // An explicit Light or Dark Appearance overrides the system flag; e.g. Appearance Dark
        // with a light system theme still gives the dark color.
        if (Appearance != WebViewWindowAppearance.Auto)
            isDarkMode = Appearance == WebViewWindowAppearance.Dark;

        Resources["TitleBarBackgroundBrush"] = new System.Windows.Media.SolidColorBrush(
            isDarkMode ? DarkThemeColor : LightThemeColor);
    }

    protected override void OnAppearanceChanged()
    {
        // Re-evaluate with current system theme when inheriting
        UpdateTitleBarColor(App.Current.SystemThemeWatcher.IsDarkMode);
    }

    protected override void OnClosed(EventArgs e)
    {
        // Without this, the app-level watcher keeps a reference to the closed window and keeps
        // replacing its brush.
        App.Current.SystemThemeWatcher.Changed -= SystemThemeWatcher_Changed;
        base.OnClosed(e);
    }

    private void WebViewWindow_Activated(object sender, EventArgs e)
    {
        var args = new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(this), 0, Key.Tab)
        {
            RoutedEvent = Keyboard.KeyDownEvent
        };
        InputManager.Current.ProcessInput(args);
    }
}
