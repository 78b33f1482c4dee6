using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Brireno;
using Brireno.Utils;
using Serilog;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Dwm;
using Windows.Win32.Graphics.Gdi;
using Windows.Win32.UI.Controls;
using Windows.Win32.UI.HiDpi;
using Windows.Win32.UI.Shell;
using Windows.Win32.UI.WindowsAndMessaging;
using WebViewIdentifier = Brireno.IPC.WebViewIdentifier;

namespace CsBindgen;

/// <summary>
/// The program's own Win32 helpers: shell execution, window rectangles, DPI and text scale, window styles and
/// effects, icons and command lines. They share one class with the native helper's externs (this is a partial of
/// CsBindgen.NativeMethods), so callers reach both as <c>NativeMethods.X</c> with <c>using CsBindgen;</c>.
/// </summary>
internal static unsafe partial class NativeMethods
{
    /// <summary>
    /// The shell verbs ShellExecute is called with; the names are the verbs themselves.
    /// </summary>
    internal enum ShellExecuteOp
    {
        open,
        runas,
    }

    /// <summary>
    /// Hands a file, folder, URL or URI to the shell with the given verb. "runas" shows the elevation prompt. Failures
    /// (including a declined prompt) are logged, not thrown.
    /// </summary>
    internal static void ShellExecute(string file, string? args, ShellExecuteOp op)
    {
        var result = PInvoke.ShellExecute(HWND.Null, op.ToString(), file, args, null, SHOW_WINDOW_CMD.SW_SHOWNORMAL);
        // ShellExecute returns a value greater than 32 on success and an error code otherwise.
        if ((nint)result <= 32)
        {
            Log.Warning("ShellExecute {Operation} failed for {File}: {Error}", op, file, (nint)result);
        }
    }

    /// <summary>
    /// The monitor's effective DPI relative to 96, e.g. 1.5 at 144 DPI. 1 when the DPI cannot be read.
    /// </summary>
    internal static double GetScreenDPIScaleForMonitor(HMONITOR monitor)
    {
        if (PInvoke.GetDpiForMonitor(monitor, MONITOR_DPI_TYPE.MDT_EFFECTIVE_DPI, out uint dpiX, out _).Failed)
        {
            return 1.0;
        }

        return dpiX / 96.0;
    }

    /// <summary>
    /// The monitor's DPI scale multiplied by the system text scale, e.g. 1.5 × 1.25 = 1.875.
    /// </summary>
    internal static double GetCombinedScaleForMonitor(HMONITOR monitor)
    {
        return GetScreenDPIScaleForMonitor(monitor) * GetTextScaleFactor();
    }

    /// <summary>
    /// The combined scale of the monitor the window is (mostly) on.
    /// </summary>
    internal static double GetCombinedScaleForWindow(Window window)
    {
        var hwnd = new HWND(new WindowInteropHelper(window).Handle);
        return GetCombinedScaleForMonitor(PInvoke.MonitorFromWindow(hwnd, MONITOR_FROM_FLAGS.MONITOR_DEFAULTTONEAREST));
    }

    /// <summary>
    /// The text scale factor from the application's watcher; read from the system settings directly when there is
    /// no application yet or the watcher is already disposed.
    /// </summary>
    private static double GetTextScaleFactor()
    {
        if (System.Windows.Application.Current is App { TextScaleWatcher: { } watcher })
        {
            try
            {
                return watcher.TextScaleFactor;
            }
            catch (ObjectDisposedException)
            {
            }
        }

        return new global::Windows.UI.ViewManagement.UISettings().TextScaleFactor;
    }

    /// <summary>
    /// The window's outer rectangle in screen pixels, including the invisible resize borders.
    /// </summary>
    internal static bool GetWindowRect(HWND hwnd, out Rectangle rectangle)
    {
        if (!PInvoke.GetWindowRect(hwnd, out RECT rect))
        {
            rectangle = default;
            return false;
        }

        rectangle = rect;
        return true;
    }

    /// <summary>
    /// The window's visible rectangle in screen pixels, without the invisible resize borders GetWindowRect includes.
    /// </summary>
    internal static bool GetWindowExtendedFrameBounds(HWND hwnd, out Rectangle rectangle)
    {
        RECT rect;
        if (PInvoke.DwmGetWindowAttribute(hwnd, DWMWINDOWATTRIBUTE.DWMWA_EXTENDED_FRAME_BOUNDS, &rect, (uint)sizeof(RECT)).Failed)
        {
            rectangle = default;
            return false;
        }

        rectangle = rect;
        return true;
    }

    /// <summary>
    /// The display device (the monitor itself) behind a monitor handle, with the monitor's info. Its DeviceID
    /// identifies that monitor across sessions. Null when either lookup fails.
    /// </summary>
    internal static DISPLAY_DEVICEW? MonitorToDisplayDevice(HMONITOR monitor, out MONITORINFOEXW info)
    {
        info = default;
        info.monitorInfo.cbSize = (uint)sizeof(MONITORINFOEXW);
        fixed (MONITORINFOEXW* infoPtr = &info)
        {
            if (!PInvoke.GetMonitorInfo(monitor, (MONITORINFO*)infoPtr))
            {
                return null;
            }
        }

        var displayDevice = new DISPLAY_DEVICEW { cb = (uint)sizeof(DISPLAY_DEVICEW) };
        // Device 0 of the adapter's display name is the monitor attached to it.
        if (!PInvoke.EnumDisplayDevices(info.szDevice.ToString(), 0, ref displayDevice, PInvoke.EDD_GET_DEVICE_INTERFACE_NAME))
        {
            return null;
        }

        return displayDevice;
    }

    /// <summary>
    /// Moves the window's top-left corner to a screen position in pixels, keeping its size, Z order and activation.
    /// </summary>
    internal static void SetWindowPosition(HWND hwnd, System.Drawing.Point position)
    {
        PInvoke.SetWindowPos(hwnd, HWND.Null, position.X, position.Y, 0, 0,
            SET_WINDOW_POS_FLAGS.SWP_NOSIZE | SET_WINDOW_POS_FLAGS.SWP_NOZORDER | SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE);
    }

    /// <summary>
    /// Removes the system menu (and with it Alt+Space and the caption buttons) from the window.
    /// </summary>
    internal static void DisableSystemMenu(Window window)
    {
        var hwnd = new HWND(new WindowInteropHelper(window).Handle);
        var style = PInvoke.GetWindowLongPtr(hwnd, WINDOW_LONG_PTR_INDEX.GWL_STYLE);
        PInvoke.SetWindowLongPtr(hwnd, WINDOW_LONG_PTR_INDEX.GWL_STYLE, style & ~(nint)WINDOW_STYLE.WS_SYSMENU);
    }

    /// <summary>
    /// A borderless layered window gets no DWM shadow of its own; this turns non-client rendering on and extends the
    /// frame one pixel into the client area so DWM draws one. Run again after activation and (re)loading, where DWM
    /// may drop it.
    /// </summary>
    internal static void RefreshShadowForLayeredWindow(Window window, WebViewIdentifier identifier)
    {
        var hwnd = new HWND(new WindowInteropHelper(window).Handle);
        if (hwnd.IsNull)
        {
            return;
        }

        var policy = DWMNCRENDERINGPOLICY.DWMNCRP_ENABLED;
        PInvoke.DwmSetWindowAttribute(hwnd, DWMWINDOWATTRIBUTE.DWMWA_NCRENDERING_POLICY, &policy, sizeof(DWMNCRENDERINGPOLICY));
        var margins = new MARGINS { cxLeftWidth = 1, cxRightWidth = 1, cyTopHeight = 1, cyBottomHeight = 1 };
        var result = PInvoke.DwmExtendFrameIntoClientArea(hwnd, in margins);
        if (result.Failed)
        {
            Log.Debug("Could not refresh the shadow of the {Identifier} window: {Result}", identifier, result);
        }
    }

    /// <summary>
    /// Turns the blur of what lies behind the window's transparent parts on or off.
    /// </summary>
    internal static void ToggleBlur(Window window, bool enable)
    {
        var hwnd = new WindowInteropHelper(window).Handle;
        var accent = new AccentPolicy { AccentState = enable ? AccentState.ACCENT_ENABLE_BLURBEHIND : AccentState.ACCENT_DISABLED };
        var data = new WindowCompositionAttributeData
        {
            Attribute = WindowCompositionAttribute.WCA_ACCENT_POLICY,
            Data = &accent,
            SizeOfData = sizeof(AccentPolicy),
        };
        if (SetWindowCompositionAttribute(hwnd, ref data) == 0)
        {
            Log.Debug("Could not set the blur of a window to {Enable}", enable);
        }
    }

    /// <summary>
    /// Asks DWM for rounded (or square) corners on the window, on the monitor it is on. Windows versions without
    /// corner preferences (before Windows 11) ignore it.
    /// </summary>
    internal static void ToggleRoundedCornersForCurrentMonitor(Window window, bool roundedCorners)
    {
        var hwnd = new HWND(new WindowInteropHelper(window).Handle);
        var preference = roundedCorners ? DWM_WINDOW_CORNER_PREFERENCE.DWMWCP_ROUND : DWM_WINDOW_CORNER_PREFERENCE.DWMWCP_DONOTROUND;
        PInvoke.DwmSetWindowAttribute(hwnd, DWMWINDOWATTRIBUTE.DWMWA_WINDOW_CORNER_PREFERENCE, &preference, sizeof(DWM_WINDOW_CORNER_PREFERENCE));
    }

    /// <summary>
    /// Keeps the window shown but makes it invisible and lets clicks fall through to what lies below. The window
    /// is cloaked rather than given alpha 0, because WPF draws a transparent window with UpdateLayeredWindow, which
    /// stops working once SetLayeredWindowAttributes has been used on it.
    /// </summary>
    internal static void MakeWindowTransparentAndClickThrough(HWND hwnd)
    {
        var exStyle = PInvoke.GetWindowLongPtr(hwnd, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE);
        PInvoke.SetWindowLongPtr(hwnd, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE,
            exStyle | (nint)(WINDOW_EX_STYLE.WS_EX_LAYERED | WINDOW_EX_STYLE.WS_EX_TRANSPARENT));
        BOOL cloak = true;
        PInvoke.DwmSetWindowAttribute(hwnd, DWMWINDOWATTRIBUTE.DWMWA_CLOAK, &cloak, (uint)sizeof(BOOL));
    }

    /// <summary>
    /// Undoes MakeWindowTransparentAndClickThrough: the window is visible and takes clicks again.
    /// </summary>
    internal static void RemoveWindowTransparency(HWND hwnd)
    {
        var exStyle = PInvoke.GetWindowLongPtr(hwnd, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE);
        PInvoke.SetWindowLongPtr(hwnd, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE, exStyle & ~(nint)WINDOW_EX_STYLE.WS_EX_TRANSPARENT);
        BOOL cloak = false;
        PInvoke.DwmSetWindowAttribute(hwnd, DWMWINDOWATTRIBUTE.DWMWA_CLOAK, &cloak, (uint)sizeof(BOOL));
    }

    /// <summary>
    /// Keeps the window off the taskbar (and out of Alt+Tab) by making it a tool window.
    /// </summary>
    internal static void HideFromTaskbar(nint hwnd)
    {
        var handle = new HWND(hwnd);
        var exStyle = PInvoke.GetWindowLongPtr(handle, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE);
        exStyle = (exStyle | (nint)WINDOW_EX_STYLE.WS_EX_TOOLWINDOW) & ~(nint)WINDOW_EX_STYLE.WS_EX_APPWINDOW;
        PInvoke.SetWindowLongPtr(handle, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE, exStyle);
    }

    /// <summary>
    /// Splits a command line into arguments by the Windows rules (CommandLineToArgvW): quotes group, backslashes
    /// escape quotes. Null when the line cannot be parsed.
    /// </summary>
    internal static string[]? ParseCommandLine(string commandLine)
    {
        var argv = PInvoke.CommandLineToArgv(commandLine, out int argc);
        if (argv == null)
        {
            return null;
        }

        try
        {
            var args = new string[argc];
            for (var i = 0; i < argc; i++)
            {
                args[i] = argv[i].ToString();
            }

            return args;
        }
        finally
        {
            PInvoke.LocalFree((HLOCAL)(nint)argv);
        }
    }

    /// <summary>
    /// The large icon the shell shows for the file, folder or link; null when it has none.
    /// </summary>
    internal static Icon? GetFileInfoIcon(string path)
    {
        return GetFileInfoIcon(path, false);
    }

    /// <summary>
    /// The icon the shell shows for the file, folder or link, small (16 px) or large (32 px); null when it has none.
    /// The caller owns the returned icon.
    /// </summary>
    internal static Icon? GetFileInfoIcon(string path, bool smallIcon)
    {
        var fileInfo = new SHFILEINFOW();
        var flags = SHGFI_FLAGS.SHGFI_ICON | (smallIcon ? SHGFI_FLAGS.SHGFI_SMALLICON : SHGFI_FLAGS.SHGFI_LARGEICON);
        if (PInvoke.SHGetFileInfo(path, default, ref fileInfo, (uint)sizeof(SHFILEINFOW), flags) == 0 || fileInfo.hIcon.IsNull)
        {
            return null;
        }

        try
        {
            // FromHandle does not own the handle, so a copy is returned and the shell's handle destroyed.
            using var icon = Icon.FromHandle(fileInfo.hIcon);
            return (Icon)icon.Clone();
        }
        finally
        {
            PInvoke.DestroyIcon(fileInfo.hIcon);
        }
    }

    /// <summary>
    /// Opens the shell's Properties dialog for the file or folder.
    /// </summary>
    internal static void ShowFileInfo(string path)
    {
        fixed (char* verb = "properties")
        fixed (char* file = path)
        {
            var info = new SHELLEXECUTEINFOW
            {
                cbSize = (uint)sizeof(SHELLEXECUTEINFOW),
                fMask = PInvoke.SEE_MASK_INVOKEIDLIST,
                lpVerb = verb,
                lpFile = file,
                nShow = (int)SHOW_WINDOW_CMD.SW_SHOWNORMAL,
            };
            if (!PInvoke.ShellExecuteEx(ref info))
            {
                Log.Warning("Could not show the properties of {Path}: {Error}", path, Marshal.GetLastPInvokeErrorMessage());
            }
        }
    }

    /// <summary>
    /// The id of the process that created the window; 0 when the window is gone.
    /// </summary>
    internal static uint GetWindowThreadProcessId(HWND hwnd)
    {
        uint processId = 0;
        PInvoke.GetWindowThreadProcessId(hwnd, &processId);
        return processId;
    }

    /// <summary>
    /// The full path of the process's executable; empty when it cannot be read (e.g. the process is gone).
    /// </summary>
    internal static string GetProcessExecutablePath(uint processId)
    {
        return ProcessExtensions.GetFullPath(processId) ?? string.Empty;
    }

    // SetWindowCompositionAttribute is undocumented (no Win32 metadata, so CsWin32 has no declaration for it); its
    // accent policy is what gives a window the blur-behind effect.
    [DllImport("user32.dll")]
    private static extern int SetWindowCompositionAttribute(nint hwnd, ref WindowCompositionAttributeData data);

    private enum WindowCompositionAttribute
    {
        WCA_ACCENT_POLICY = 19,
    }

    private enum AccentState
    {
        ACCENT_DISABLED = 0,
        ACCENT_ENABLE_BLURBEHIND = 3,
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct AccentPolicy
    {
        public AccentState AccentState;
        public int AccentFlags;
        public int GradientColor;
        public int AnimationId;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct WindowCompositionAttributeData
    {
        public WindowCompositionAttribute Attribute;
        public void* Data;
        public int SizeOfData;
    }
}
