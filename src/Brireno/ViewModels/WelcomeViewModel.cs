/*
 * Welcome window view model that starts at 1280 by 790 and drops to 800 by 530 on small monitors.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Brireno.ViewModels;

internal class WelcomeViewModel : ViewModelBase
{
    private const int DefaultWidth = 1280;
    private const int DefaultHeight = 790;
    private const int SmallWidth = 800;
    private const int SmallHeight = 530;

    public WelcomeViewModel()
    {
        WindowWidth = DefaultWidth;
        WindowHeight = DefaultHeight;
    }

    /// <summary>
    /// Either dimension below the default picks the small size: a 1366 by 768 monitor fits the
    /// width but misses the 790 height, giving 800 by 530. Both branches notify because the setters
    /// don't.
    /// </summary>
    internal void ResizeForTargetMonitor(double monitorWidthDip, double monitorHeightDip)
    {
        if (monitorWidthDip < DefaultWidth || monitorHeightDip < DefaultHeight)
        {
            WindowWidth = SmallWidth;
            WindowHeight = SmallHeight;

            OnPropertyChanged(nameof(WindowWidth));
            OnPropertyChanged(nameof(WindowHeight));
        }
        else
        {
            WindowWidth = DefaultWidth;
            WindowHeight = DefaultHeight;

            OnPropertyChanged(nameof(WindowWidth));
            OnPropertyChanged(nameof(WindowHeight));
        }
    }
}
