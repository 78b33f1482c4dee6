/*
 * Keeps the latest window of another process that came to the foreground in a static property.
 * Constructing an instance installs a WinEvent hook for foreground changes, and the callback
 * updates the property.
 */
using System.Windows;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Accessibility;
using Brireno.Utils;

namespace Brireno.Native;

[IDisposableGenerator.GenerateDispose(false)]
public partial class ForegroundWindowTracker
{
    [IDisposableGenerator.DisposeField(true)] private UnhookWinEventSafeHandle? unhookWinEventSafeHandle;
    public static WindowHandle? LastForegroundWindow { get; private set; }
    /// <summary>
    /// Held in a field so the delegate handed to native code stays reachable while the tracker
    /// lives.
    /// </summary>
    private readonly WINEVENTPROC hookDelegate = WinEventProc;

    public ForegroundWindowTracker()
    {
        unhookWinEventSafeHandle = PInvoke.SetWinEventHook(
            PInvoke.EVENT_SYSTEM_FOREGROUND,
            PInvoke.EVENT_SYSTEM_FOREGROUND,
            null, hookDelegate, 0, 0,
            PInvoke.WINEVENT_SKIPOWNPROCESS);
    }
    private static void WinEventProc(HWINEVENTHOOK hwineventhook, uint @event, HWND hwnd, int idobject, int idchild, uint ideventthread, uint dwmseventtime)
    {
        // Null handles are ignored so the last real window is kept.
        if (hwnd.IsNull) return;
        LastForegroundWindow = new WindowHandle(hwnd);
    }
}
