/*
 * Hosts the settings page in a WebView window and keeps its title bar background in step with the
 * chosen or system theme. The constructor sets the view model, builds the UI, paints the title bar
 * once from the system watcher's current flag, and then subscribes to the watcher's changes;
 * OnClosed unsubscribes. Each activation of a visible window also feeds a synthetic Tab key press
 * into WPF input.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Brireno.ViewModels;

namespace Brireno;

public partial class SettingsWebViewWindow : WebViewWindow
{
    protected override Microsoft.Web.WebView2.Wpf.WebView2 _webView => webView;

    /// <summary>
    /// An alpha of 225 out of 255 makes both title bar backgrounds slightly translucent.
    /// </summary>
    private static readonly Color DarkThemeColor = Color.FromArgb(225, 28, 28, 28);
    private static readonly Color LightThemeColor = Color.FromArgb(225, 255, 255, 255);

    /// <summary>
    /// The theme watcher keeps a reference to this window through the Changed handler until
    /// OnClosed removes it.
    /// </summary>
    internal SettingsWebViewWindow(string? query = null) : base(Brireno.IPC.WebViewIdentifier.Settings, query)
    {
        DataContext = new SettingsViewModel();
        InitializeComponent();
        UpdateTitleBarColor(App.Current.SystemThemeWatcher.IsDarkMode);
        App.Current.SystemThemeWatcher.Changed += SystemThemeWatcher_Changed;
        Activated += WebViewWindow_Activated;
    }

    void SystemThemeWatcher_Changed(object? sender, ThemeChangedEventArgs e)
    {
        // Invoke runs the update synchronously on the application's dispatcher thread, where the
        // window's resources are owned.
        App.Current.Dispatcher.Invoke(() => UpdateTitleBarColor(e.IsDarkMode));
    }

    /// <summary>
    /// An explicit Light or Dark appearance overrides the system flag; only Auto follows the
    /// watcher.
    /// </summary>
    void UpdateTitleBarColor(bool isDarkMode)
    {
        if (Appearance != WebViewWindowAppearance.Auto)
        {
            isDarkMode = Appearance == WebViewWindowAppearance.Dark;
        }
        // A new brush is stored under the key on every call, replacing the previous one.
        Resources["TitleBarBackgroundBrush"] = new SolidColorBrush(isDarkMode ? DarkThemeColor : LightThemeColor);
    }

    protected override void OnAppearanceChanged()
    {
        // Passes the current system flag because UpdateTitleBarColor only uses it when Appearance
        // is Auto.
        UpdateTitleBarColor(App.Current.SystemThemeWatcher.IsDarkMode);
    }

    protected override void OnClosed(EventArgs e)
    {
        App.Current.SystemThemeWatcher.Changed -= SystemThemeWatcher_Changed;
        base.OnClosed(e);
    }

    private void WebViewWindow_Activated(object? sender, EventArgs e)
    {
        if (!IsVisible)
        {
            return;
        }
        if (PresentationSource.FromVisual(this) is not { } source)
        {
            return;
        }
        // The Tab key-down is routed from this window's presentation source and processed as a
        // real Tab press would be. It is skipped while the window is hidden or before it has a
        // source.
        var args = new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, Key.Tab) { RoutedEvent = Keyboard.KeyDownEvent };
        InputManager.Current.ProcessInput(args);
    }
}
