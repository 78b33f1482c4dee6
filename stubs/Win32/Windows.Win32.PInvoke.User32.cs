// Stands in for the USER32.dll part of Windows.Win32.PInvoke that the Microsoft.Windows.CsWin32 source generator
// would have emitted for this project: real declarations of user32's exports, plus the generator's friendly
// overloads (ref/out/Span/SafeHandle) where the code calls those. Only the functions and constants the code uses.
#pragma warning disable CS1591

namespace Windows.Win32
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::Windows.Win32.Foundation;
    using global::Windows.Win32.Graphics.Gdi;
    using global::Windows.Win32.UI.WindowsAndMessaging;

    internal static partial class PInvoke
    {
        internal const uint WM_QUERYENDSESSION = 0x0011U;
        internal const uint WM_QUIT = 0x0012U;
        internal const uint WM_ENDSESSION = 0x0016U;
        internal const uint WM_SYSCOMMAND = 0x0112U;
        internal const uint EDD_GET_DEVICE_INTERFACE_NAME = 0x00000001U;

        [DllImport("USER32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HWND GetForegroundWindow();

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe uint GetWindowThreadProcessId(HWND hWnd, [Optional] uint* lpdwProcessId);

        [DllImport("USER32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL ShowWindow(HWND hWnd, SHOW_WINDOW_CMD nCmdShow);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL IsZoomed(HWND hWnd);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "GetWindowLongW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int GetWindowLong(HWND hWnd, WINDOW_LONG_PTR_INDEX nIndex);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "GetWindowLongPtrW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern nint GetWindowLongPtr_64(HWND hWnd, WINDOW_LONG_PTR_INDEX nIndex);

        /// <summary>GetWindowLongPtrW on 64-bit Windows; GetWindowLongW (which user32 exports there instead) on 32-bit.</summary>
        internal static nint GetWindowLongPtr(HWND hWnd, WINDOW_LONG_PTR_INDEX nIndex)
            => IntPtr.Size == 8 ? GetWindowLongPtr_64(hWnd, nIndex) : GetWindowLong(hWnd, nIndex);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "SetWindowLongW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int SetWindowLong(HWND hWnd, WINDOW_LONG_PTR_INDEX nIndex, int dwNewLong);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "SetWindowLongPtrW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern nint SetWindowLongPtr_64(HWND hWnd, WINDOW_LONG_PTR_INDEX nIndex, nint dwNewLong);

        /// <summary>SetWindowLongPtrW on 64-bit Windows; SetWindowLongW on 32-bit.</summary>
        internal static nint SetWindowLongPtr(HWND hWnd, WINDOW_LONG_PTR_INDEX nIndex, nint dwNewLong)
            => IntPtr.Size == 8 ? SetWindowLongPtr_64(hWnd, nIndex, dwNewLong) : SetWindowLong(hWnd, nIndex, (int)dwNewLong);

        [DllImport("USER32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HMONITOR MonitorFromWindow(HWND hwnd, MONITOR_FROM_FLAGS dwFlags);

        [DllImport("USER32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HMONITOR MonitorFromPoint(POINT pt, MONITOR_FROM_FLAGS dwFlags);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "GetMonitorInfoW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetMonitorInfo(HMONITOR hMonitor, MONITORINFO* lpmi);

        /// <inheritdoc cref="GetMonitorInfo(HMONITOR, MONITORINFO*)"/>
        internal static unsafe BOOL GetMonitorInfo(HMONITOR hMonitor, ref MONITORINFO lpmi)
        {
            fixed (MONITORINFO* lpmiLocal = &lpmi)
            {
                return GetMonitorInfo(hMonitor, lpmiLocal);
            }
        }

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "EnumDisplayDevicesW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL EnumDisplayDevices(PCWSTR lpDevice, uint iDevNum, DISPLAY_DEVICEW* lpDisplayDevice, uint dwFlags);

        /// <inheritdoc cref="EnumDisplayDevices(PCWSTR, uint, DISPLAY_DEVICEW*, uint)"/>
        internal static unsafe BOOL EnumDisplayDevices(string lpDevice, uint iDevNum, ref DISPLAY_DEVICEW lpDisplayDevice, uint dwFlags)
        {
            fixed (DISPLAY_DEVICEW* lpDisplayDeviceLocal = &lpDisplayDevice)
            fixed (char* lpDeviceLocal = lpDevice)
            {
                return EnumDisplayDevices(lpDeviceLocal, iDevNum, lpDisplayDeviceLocal, dwFlags);
            }
        }

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL SetWindowPos(HWND hWnd, HWND hWndInsertAfter, int X, int Y, int cx, int cy, SET_WINDOW_POS_FLAGS uFlags);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetCursorPos(POINT* lpPoint);

        /// <inheritdoc cref="GetCursorPos(POINT*)"/>
        internal static unsafe BOOL GetCursorPos(out POINT lpPoint)
        {
            fixed (POINT* lpPointLocal = &lpPoint)
            {
                return GetCursorPos(lpPointLocal);
            }
        }

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL GetWindowRect(HWND hWnd, RECT* lpRect);

        /// <inheritdoc cref="GetWindowRect(HWND, RECT*)"/>
        internal static unsafe BOOL GetWindowRect(HWND hWnd, out RECT lpRect)
        {
            fixed (RECT* lpRectLocal = &lpRect)
            {
                return GetWindowRect(hWnd, lpRectLocal);
            }
        }

        [DllImport("USER32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HWND SetCapture(HWND hWnd);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL ReleaseCapture();

        [DllImport("USER32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HWND GetCapture();

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "PostMessageW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL PostMessage(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam);

        [DllImport("USER32.dll", ExactSpelling = true, EntryPoint = "SendMessageW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern LRESULT SendMessage(HWND hWnd, uint Msg, WPARAM wParam, LPARAM lParam);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL LockWorkStation();

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL ExitWindowsEx(global::Windows.Win32.System.Shutdown.EXIT_WINDOWS_FLAGS uFlags, global::Windows.Win32.System.Shutdown.SHUTDOWN_REASON dwReason);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HWND GetShellWindow();

        [DllImport("USER32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL UnhookWinEvent(global::Windows.Win32.UI.Accessibility.HWINEVENTHOOK hWinEventHook);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL UnhookWindowsHookEx(HHOOK hhk);

        [DllImport("USER32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL DestroyIcon(HICON hIcon);
    }
}
