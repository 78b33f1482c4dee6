/*
 * Sets the settings window's initial size to 800 by 560.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Brireno.ViewModels;

internal class SettingsViewModel : ViewModelBase
{
    public SettingsViewModel()
    {
        WindowWidth = 800;
        WindowHeight = 560;
    }
}
