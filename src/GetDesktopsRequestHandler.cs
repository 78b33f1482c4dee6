/*
 * Answers windowManagement.getDesktops with one Desktop per connected screen. The Desktop on the
 * screen that holds the current foreground window is marked active.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Windows.Win32;

namespace Brireno.IPC.Handlers.WindowManagement;

[IPCHandler]
internal class GetDesktopsRequestHandler : IGetDesktopsRequestHandler<GetDesktopsRequestHandler.Desktop[]>
{
    public static Task<Desktop[]> Handle(Source source)
    {
        var activeWindow = PInvoke.GetForegroundWindow();
        // Screen.FromHandle picks the screen that holds the largest part of the window, so a
        // window spanning two monitors counts for one of them only.
        var currentScreen = Screen.FromHandle(activeWindow);

        // Id is the HMonitor() value in invariant culture, so the digits do not depend on locale.
        // Active compares the same value for each screen. Size uses WorkingArea, which leaves out
        // taskbars and docked bars.
        var desktops = Screen.AllScreens
            .Select(screen => new Desktop
            {
                Id = screen.HMonitor().ToString(CultureInfo.InvariantCulture),
                ScreenId = screen.DeviceName,
                Size = screen.WorkingArea.Size,
                Active = screen.HMonitor() == currentScreen.HMonitor()
            })
            .ToArray();

        return Task.FromResult(desktops);
    }

    internal sealed class Desktop
    {
        public required string Id { get; set; }
        public required string ScreenId { get; set; }
        public Size Size { get; set; }
        public bool Active { get; set; }
        /// <summary>
        /// Type is always "User" here, because nothing in this handler sets it.
        /// </summary>
        public string Type { get; set; } = "User";
    }
}
