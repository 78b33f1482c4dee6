/*
 * Describes one tray menu entry: header text, icon, command and separator flag, all fixed at
 * creation, plus an inactive state that can change later.
 */
global using WinForms = System.Windows.Forms;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Input;
using Wpf.Ui.Controls;

namespace Brireno {
    public class TrayMenuItem
    {
        public string? Header { get; init; }
        public SymbolRegular IconSymbol { get; init; }
        public ICommand? Command { get; init; }
        public bool IsSeparator { get; init; }
        public bool Inactive { get; set; } = false;
    }
}
