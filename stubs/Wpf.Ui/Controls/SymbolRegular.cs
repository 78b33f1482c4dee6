// Stand-in for WPF-UI's Wpf.Ui.Controls.SymbolRegular, the icon names of a tray menu entry.

namespace Wpf.Ui.Controls;

public enum SymbolRegular
{
    Empty,
}
