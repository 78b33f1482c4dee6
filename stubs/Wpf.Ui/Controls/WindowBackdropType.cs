// Stand-in for WPF-UI's Wpf.Ui.Controls.WindowBackdropType.

namespace Wpf.Ui.Controls;

public enum WindowBackdropType
{
    None,
}
