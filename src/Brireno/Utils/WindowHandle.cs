using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using Microsoft.Win32.SafeHandles;
using Brireno.Core.Interop;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Graphics.Dwm;
using Windows.Win32.UI.Shell;
using Windows.Win32.UI.WindowsAndMessaging;
using WinRT.Interop;

namespace Brireno.Utils;

/// <summary>
/// A wrapper for a window handle. Provides a few utility functions
/// </summary>
public readonly struct WindowHandle
{
    // NOTE: Had to make HWND a readonly type here as this struct is cloned everywhere.
    private readonly HWND hwnd;

    /// <summary>
    /// Wraps any value as given. No check is made that it is a live window.
    /// </summary>
    public WindowHandle(nint hwnd)
    {
        this.hwnd = new HWND(hwnd);
    }

    public static WindowHandle FromWindow(System.Windows.Window window)
    {
        // EnsureHandle creates the native window if it does not yet exist, so this also works
        // before Show.
        var _hwnd = new WindowInteropHelper(window).EnsureHandle();
        return new WindowHandle(_hwnd);
    }

    private enum WindowState
    {
        /// <summary>
        /// Window is visible but not aware of minimized or maximized state
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Window is minimized
        /// </summary>
        Minimized = 1,

        /// <summary>
        /// Window is maximized
        /// </summary>
        Maximized = 2,

        /// <summary>
        /// Window state unknown
        /// </summary>
        Unknown = 3,
    }

    /// <summary>
    /// Raw DWMWA_CLOAKED values. WindowCloakedState maps them to its own numbering, so the two
    /// enums must not be cast to each other.
    /// </summary>
    private enum DWMCloakedState : uint
    {
        None = 0,

        // This was cloaked by its owner application.
        App = 1,

        // The window was cloaked by the shell.
        Shell = 2,

        // The window cloak value was inherited from its owner window.
        Inherited = 4,
    }

    private enum WindowCloakedState : uint
    {
        /// <summary>
        /// The window is not cloaked.
        /// </summary>
        None = 0,

        /// <summary>
        /// The window was cloaked because it's owner has done so.
        /// </summary>
        App = 1,

        /// <summary>
        /// The window was cloaked by the shell.
        /// </summary>
        Shell = 2,

        /// <summary>
        /// The window cloak value was inherited from it's owner window.
        /// </summary>
        Inherited = 3,

        /// <summary>
        /// The window is cloaked because it's part of a different desktop.
        /// </summary>
        OtherDesktop = 4,

        /// <summary>
        /// Unknown state or we were not able to read the cloaked state.
        /// </summary>
        Unknown = 5,
    }

    /// <summary>
    /// Returns 0 when the window is gone or the query fails.
    /// </summary>
    public unsafe uint ProcessId
    {
        get
        {
            uint _processId = 0;
            return PInvoke.GetWindowThreadProcessId(hwnd, &_processId) != 0 ? _processId : 0;
        }
    }

    /// <summary>
    /// Walks owners and parents up to the root. This is the window that represents the application.
    /// </summary>
    public WindowHandle RootOwner
    {
        get { return new WindowHandle((nint)PInvoke.GetAncestor(hwnd, GET_ANCESTOR_FLAGS.GA_ROOTOWNER)); }
    }

    public void Minimize()
    {
        PInvoke.ShowWindow(hwnd, SHOW_WINDOW_CMD.SW_MINIMIZE);
    }

    public void Show()
    {
        // A minimized window is restored. Any other state, including Unknown, is forced to the
        // foreground.
        if (State == WindowState.Minimized)
        {
            PInvoke.ShowWindow(hwnd, SHOW_WINDOW_CMD.SW_RESTORE);
        }
        else
        {
            NativeMethods.ForceForegroundWindow(hwnd);
        }
    }

    public bool IsMinimized
    {
        get { return State == WindowState.Minimized; }
    }

    /// <summary>
    /// Filters for windows that appear in a window switcher: existing, visible, unowned, with the
    /// right extended style, not removed from the task list, and not a core UI host window.
    /// </summary>
    public bool IsCandidate
    {
        get
        {
            return PInvoke.IsWindow(hwnd) && PInvoke.IsWindowVisible(hwnd) && IsOwner &&
                   IsAppOrNotToolsWeCanActivateWindow && !TaskListDeleted && !IsWindowsUICoreWindow;
        }
    }

    public bool IsCloaked
    {
        get
        {
            var _cloakedState = CloakedState;
            return _cloakedState != WindowCloakedState.None;
        }
    }

    /// <summary>
    /// Windows cloaked because they sit on another virtual desktop still count here.
    /// </summary>
    public bool IsNotCloakedOrOtherDesktop
    {
        get
        {
            var _cloakedState = CloakedState;
            return _cloakedState == WindowCloakedState.None || _cloakedState == WindowCloakedState.OtherDesktop;
        }
    }

    /// <summary>
    /// Equality compares only the raw handle. A destroyed window whose handle value is reused
    /// compares equal to the new one.
    /// </summary>
    public static bool operator ==(WindowHandle w1, WindowHandle w2)
    {
        return w1.Equals(w2);
    }

    public static bool operator !=(WindowHandle w1, WindowHandle w2)
    {
        return !w1.Equals(w2);
    }

    public override int GetHashCode()
    {
        return hwnd.GetHashCode();
    }

    private unsafe WindowState State
    {
        get
        {
            WINDOWPLACEMENT _windowPlacement = new WINDOWPLACEMENT();
            // A zero return means the placement could not be read, which is reported as Unknown.
            if (PInvoke.GetWindowPlacement(hwnd, ref _windowPlacement) == 0)
            {
                return WindowState.Unknown;
            }

            return _windowPlacement.showCmd switch
            {
                SHOW_WINDOW_CMD.SW_SHOWNORMAL => WindowState.Normal,
                SHOW_WINDOW_CMD.SW_SHOWMINIMIZED => WindowState.Minimized,
                SHOW_WINDOW_CMD.SW_MINIMIZE => WindowState.Minimized,
                SHOW_WINDOW_CMD.SW_SHOWMAXIMIZED => WindowState.Maximized,
                _ => WindowState.Unknown
            };
        }
    }

    private unsafe WindowCloakedState CloakedState
    {
        get
        {
            var _result = DWMCloakedState.None;
            // The attribute buffer size must match the uint-backed enum, 4 bytes.
            var _hResult = PInvoke.DwmGetWindowAttribute(hwnd, DWMWINDOWATTRIBUTE.DWMWA_CLOAKED, &_result,
                (uint)sizeof(DWMCloakedState));

            // A non-zero HRESULT means failure. It is logged and the state is treated as Unknown,
            // not as uncloaked.
            if (_hResult != 0)
            {
                App.log.Error("Failed to get cloaked state");
                return WindowCloakedState.Unknown;
            }

            return _result switch
            {
                DWMCloakedState.None => WindowCloakedState.None,
                DWMCloakedState.App => WindowCloakedState.App,
                DWMCloakedState.Shell => ShellUtils.shared.GetWindowDesktopId(hwnd) == Guid.Empty
                    ? WindowCloakedState.OtherDesktop
                    : WindowCloakedState.Shell,
                DWMCloakedState.Inherited => WindowCloakedState.Inherited,
                _ => WindowCloakedState.Unknown
            };
        }
    }

    private bool IsOwner
    {
        // A window with no owner is a top-level owner itself.
        get { return PInvoke.GetWindow(hwnd, GET_WINDOW_CMD.GW_OWNER) == IntPtr.Zero; }
    }

    private bool TaskListDeleted
    {
        // The shell sets this property on windows removed from the task list. Its presence alone
        // is what is tested.
        get
        {
            using SafeFileHandle _prop = PInvoke.GetProp(hwnd, "ITaskList_Deleted");
            var _deleted = !_prop.IsInvalid;
            // The property value is not a kernel handle this process owns, so it must never be closed.
            _prop.SetHandleAsInvalid();
            return _deleted;
        }
    }

    private Process Process
    {
        get { return Process.GetProcessById((int)ProcessId); }
    }

    private bool IsAppOrNotToolsWeCanActivateWindow
    {
        get
        {
            // Combines extended style bits. The window is accepted when the first bit is clear and
            // either the second is set or the third is clear.
            nint _exStyle = PInvoke.GetWindowLongPtr(hwnd, WINDOW_LONG_PTR_INDEX.GWL_EXSTYLE);

            return ((_exStyle & 0x08000000) == 0) &&
                   (((_exStyle & 0x00040000) == 0x00040000) ||
                    ((_exStyle & 0x00000080) != 0x00000080));
        }
    }

    private bool IsWindowsUICoreWindow
    {
        get
        {
            // The class name is truncated at 260 chars. For the prefix check only the start
            // matters.
            Span<char> _className = stackalloc char[260];
            // When the class name cannot be read, the window is not treated as a core UI window.
            if (PInvoke.GetClassName(hwnd, _className) == 0)
            {
                return false;
            }

            return _className.StartsWith("Windows.UI.Core.", StringComparison.OrdinalIgnoreCase);
        }
    }

    private bool IsNull
    {
        get { return hwnd.IsNull; }
    }

    private ReadOnlySpan<char> Title
    {
        get
        {
            Span<char> _titleBuffer = new char[260];
            var _charactersWritten = PInvoke.GetWindowText(hwnd, _titleBuffer);
            return _charactersWritten == 0 ? null : _titleBuffer;
        }
    }

    private Guid? DesktopId
    {
        get { return ShellUtils.shared.GetWindowDesktopId(hwnd); }
    }

    public override bool Equals(object other)
    {
        if (other is WindowHandle)
        {
            var _otherHwnd = (WindowHandle)other;

            if (_otherHwnd.hwnd == hwnd)
            {
                return true;
            }
        }

        return false;
    }

    public void ShowInTaskbar(bool enable)
    {
        // A new COM taskbar list is created per call, and HrInit must run before AddTab or
        // DeleteTab.
        var _taskbarList = (ITaskbarList)new TaskbarList();
        _taskbarList.HrInit();
        if (enable)
        {
            _taskbarList.AddTab(hwnd);
        }
        else
        {
            _taskbarList.DeleteTab(hwnd);
        }
    }
}
