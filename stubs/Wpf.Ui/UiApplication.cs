// Stand-in for WPF-UI's Wpf.Ui.UiApplication: a view of the running WPF Application.

using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.lepo.co/wpfui/2022/xaml", "Wpf.Ui.Controls")]
[assembly: XmlnsPrefix("http://schemas.lepo.co/wpfui/2022/xaml", "ui")]

namespace Wpf.Ui;

public class UiApplication
{
    private static UiApplication? _current;

    public static UiApplication Current => _current ??= new UiApplication();

    public Window? MainWindow
    {
        get => Application.Current?.MainWindow;
        set
        {
            if (Application.Current is { } application)
            {
                application.MainWindow = value;
            }
        }
    }
}
