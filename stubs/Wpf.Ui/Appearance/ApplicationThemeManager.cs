// Stand-in for WPF-UI's Wpf.Ui.Appearance.ApplicationThemeManager: applies a light or dark palette to the
// application's resources, and reads the system's app mode from the registry.

using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using Wpf.Ui.Controls;

namespace Wpf.Ui.Appearance;

public enum ApplicationTheme
{
    Dark,
    Light,
}

public static class ApplicationThemeManager
{
    private const string PersonalizeKey = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";

    public static void Apply(ApplicationTheme applicationTheme, WindowBackdropType backgroundEffect, bool updateAccent)
    {
        if (Application.Current is not { } application)
        {
            return;
        }

        var dark = applicationTheme != ApplicationTheme.Light;
        var background = new SolidColorBrush(dark ? Color.FromRgb(0x20, 0x20, 0x20) : Color.FromRgb(0xF3, 0xF3, 0xF3));
        var foreground = new SolidColorBrush(dark ? Colors.White : Colors.Black);
        application.Resources["ApplicationBackgroundBrush"] = background;
        application.Resources["TextFillColorPrimaryBrush"] = foreground;

        if (application.MainWindow is { } window && backgroundEffect == WindowBackdropType.None)
        {
            window.Background = background;
            window.Foreground = foreground;
        }
    }

    public static ApplicationTheme GetSystemTheme()
    {
        using var key = Registry.CurrentUser.OpenSubKey(PersonalizeKey);
        return key?.GetValue("AppsUseLightTheme") is int lightTheme && lightTheme == 0
            ? ApplicationTheme.Dark
            : ApplicationTheme.Light;
    }
}
