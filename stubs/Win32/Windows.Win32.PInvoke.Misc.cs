// Stands in for the OLE32, OLEAUT32, DWMAPI, GDI32, SHCORE, MSI and POWRPROF parts of Windows.Win32.PInvoke that
// the Microsoft.Windows.CsWin32 source generator would have emitted for this project: real declarations of those
// DLLs' exports (COM initialisation and activation, DWM window attributes, GDI objects, per-monitor DPI, Windows
// Installer shortcuts, sleep/hibernate), plus the generator's friendly overloads where the code calls those.
// Only what the code uses. CoInitializeEx's friendly parameter is named dwCoInit, as callers pass it by name.
#pragma warning disable CS1591

namespace Windows.Win32
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::Windows.Win32.Foundation;
    using global::Windows.Win32.System.Com;

    internal static partial class PInvoke
    {
        // ---------------------------------------------------------------- OLE32.dll

        [DllImport("OLE32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT CoInitializeEx([Optional] void* pvReserved, COINIT dwCoInit);

        /// <inheritdoc cref="CoInitializeEx(void*, COINIT)"/>
        internal static unsafe HRESULT CoInitializeEx(COINIT dwCoInit) => CoInitializeEx(null, dwCoInit);

        [DllImport("OLE32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void CoUninitialize();

        [DllImport("OLE32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT CoCreateInstance(Guid* rclsid, [MarshalAs(UnmanagedType.IUnknown)] object pUnkOuter, CLSCTX dwClsContext, Guid* riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);

        /// <inheritdoc cref="CoCreateInstance(Guid*, object, CLSCTX, Guid*, out object)"/>
        internal static unsafe HRESULT CoCreateInstance(in Guid rclsid, object pUnkOuter, CLSCTX dwClsContext, in Guid riid, out object ppv)
        {
            fixed (Guid* riidLocal = &riid)
            fixed (Guid* rclsidLocal = &rclsid)
            {
                return CoCreateInstance(rclsidLocal, pUnkOuter, dwClsContext, riidLocal, out ppv);
            }
        }

        /// <summary>Creates the coclass <paramref name="rclsid"/> and returns its <typeparamref name="T"/> interface (the IID of T).</summary>
        internal static unsafe HRESULT CoCreateInstance<T>(in Guid rclsid, object pUnkOuter, CLSCTX dwClsContext, out T ppv)
            where T : class
        {
            Guid riid = typeof(T).GUID;
            HRESULT hr = CoCreateInstance(rclsid, pUnkOuter, dwClsContext, riid, out object o);
            ppv = (T)o;
            return hr;
        }

        // ---------------------------------------------------------------- OLEAUT32.dll

        [DllImport("OLEAUT32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern void SysFreeString(BSTR bstrString);

        // ---------------------------------------------------------------- DWMAPI.dll

        [DllImport("DWMAPI.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT DwmGetWindowAttribute(HWND hwnd, global::Windows.Win32.Graphics.Dwm.DWMWINDOWATTRIBUTE dwAttribute, void* pvAttribute, uint cbAttribute);

        [DllImport("DWMAPI.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT DwmSetWindowAttribute(HWND hwnd, global::Windows.Win32.Graphics.Dwm.DWMWINDOWATTRIBUTE dwAttribute, void* pvAttribute, uint cbAttribute);

        [DllImport("DWMAPI.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT DwmExtendFrameIntoClientArea(HWND hWnd, global::Windows.Win32.UI.Controls.MARGINS* pMarInset);

        /// <inheritdoc cref="DwmExtendFrameIntoClientArea(HWND, global::Windows.Win32.UI.Controls.MARGINS*)"/>
        internal static unsafe HRESULT DwmExtendFrameIntoClientArea(HWND hWnd, in global::Windows.Win32.UI.Controls.MARGINS pMarInset)
        {
            fixed (global::Windows.Win32.UI.Controls.MARGINS* pMarInsetLocal = &pMarInset)
            {
                return DwmExtendFrameIntoClientArea(hWnd, pMarInsetLocal);
            }
        }

        // ---------------------------------------------------------------- GDI32.dll

        [DllImport("GDI32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL DeleteObject(global::Windows.Win32.Graphics.Gdi.HGDIOBJ ho);

        // ---------------------------------------------------------------- api-ms-win-shcore-scaling-l1-1-1.dll

        [DllImport("api-ms-win-shcore-scaling-l1-1-1.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT GetDpiForMonitor(global::Windows.Win32.Graphics.Gdi.HMONITOR hmonitor, global::Windows.Win32.UI.HiDpi.MONITOR_DPI_TYPE dpiType, uint* dpiX, uint* dpiY);

        /// <inheritdoc cref="GetDpiForMonitor(global::Windows.Win32.Graphics.Gdi.HMONITOR, global::Windows.Win32.UI.HiDpi.MONITOR_DPI_TYPE, uint*, uint*)"/>
        internal static unsafe HRESULT GetDpiForMonitor(global::Windows.Win32.Graphics.Gdi.HMONITOR hmonitor, global::Windows.Win32.UI.HiDpi.MONITOR_DPI_TYPE dpiType, out uint dpiX, out uint dpiY)
        {
            fixed (uint* dpiYLocal = &dpiY)
            fixed (uint* dpiXLocal = &dpiX)
            {
                return GetDpiForMonitor(hmonitor, dpiType, dpiXLocal, dpiYLocal);
            }
        }

        // ---------------------------------------------------------------- msi.dll

        [DllImport("msi.dll", ExactSpelling = true, EntryPoint = "MsiGetShortcutTargetW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint MsiGetShortcutTarget(PCWSTR szShortcutPath, PWSTR szProductCode, PWSTR szFeatureId, PWSTR szComponentCode);

        /// <inheritdoc cref="MsiGetShortcutTarget(PCWSTR, PWSTR, PWSTR, PWSTR)"/>
        internal static unsafe uint MsiGetShortcutTarget(string szShortcutPath, Span<char> szProductCode, Span<char> szFeatureId, Span<char> szComponentCode)
        {
            fixed (char* szComponentCodeLocal = szComponentCode)
            fixed (char* szFeatureIdLocal = szFeatureId)
            fixed (char* szProductCodeLocal = szProductCode)
            fixed (char* szShortcutPathLocal = szShortcutPath)
            {
                return MsiGetShortcutTarget(szShortcutPathLocal, szProductCodeLocal, szFeatureIdLocal, szComponentCodeLocal);
            }
        }

        [DllImport("msi.dll", ExactSpelling = true, EntryPoint = "MsiGetComponentPathW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.System.ApplicationInstallationAndServicing.INSTALLSTATE MsiGetComponentPath(PCWSTR szProduct, PCWSTR szComponent, PWSTR lpPathBuf, [Optional] uint* pcchBuf);

        /// <inheritdoc cref="MsiGetComponentPath(PCWSTR, PCWSTR, PWSTR, uint*)"/>
        internal static unsafe global::Windows.Win32.System.ApplicationInstallationAndServicing.INSTALLSTATE MsiGetComponentPath(string szProduct, string szComponent, Span<char> lpPathBuf, [Optional] uint* pcchBuf)
        {
            fixed (char* lpPathBufLocal = lpPathBuf)
            fixed (char* szComponentLocal = szComponent)
            fixed (char* szProductLocal = szProduct)
            {
                return MsiGetComponentPath(szProductLocal, szComponentLocal, lpPathBufLocal, pcchBuf);
            }
        }

        // ---------------------------------------------------------------- POWRPROF.dll

        [DllImport("POWRPROF.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOLEAN SetSuspendState(BOOLEAN bHibernate, BOOLEAN bForce, BOOLEAN bWakeupEventsDisabled);
    }
}
