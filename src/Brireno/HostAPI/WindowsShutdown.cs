/*
 * Temporarily enables the shutdown privilege in the current process token so that a shutdown call
 * can succeed, then disables it again. EnableShutdownPrivileges returns the opened token, which is
 * later passed to DisableShutdownPrivileges, and an invalid handle signals that enabling failed.
 */
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Serilog;
using Windows.Win32;
using Windows.Win32.System.Shutdown;

namespace Brireno.HostAPI;

internal static class WindowsShutdown
{
    /// <summary>
    /// The shutdown reason combines the planned flag with the application major reason.
    /// </summary>
    internal static readonly SHUTDOWN_REASON PlannedReason = SHUTDOWN_REASON.SHTDN_REASON_FLAG_PLANNED | SHUTDOWN_REASON.SHTDN_REASON_MAJOR_APPLICATION;

    internal static unsafe SafeFileHandle EnableShutdownPrivileges()
    {
        using SafeProcessHandle processHandle = new(PInvoke.GetCurrentProcess(), false);

        // The pseudo-handle from GetCurrentProcess is wrapped without ownership, so disposing it
        // closes nothing. AdjustTokenPrivileges needs the adjust right on the token.
        if (!PInvoke.OpenProcessToken(processHandle,
                Windows.Win32.Security.TOKEN_ACCESS_MASK.TOKEN_QUERY | Windows.Win32.Security.TOKEN_ACCESS_MASK.TOKEN_ADJUST_PRIVILEGES,
                out SafeFileHandle tokenHandle))
        {
            int outError = Marshal.GetLastWin32Error();
            Log.Error("Failed to open process token: {Error}", outError);
            // Every failure returns a new SafeFileHandle, which reports IsInvalid, so callers can
            // tell failure from success.
            return new SafeFileHandle();
        }

        Windows.Win32.Security.TOKEN_PRIVILEGES tokenPrivileges = new() { PrivilegeCount = 1 };
        tokenPrivileges.Privileges[0].Attributes = Windows.Win32.Security.TOKEN_PRIVILEGES_ATTRIBUTES.SE_PRIVILEGE_ENABLED;

        if (!PInvoke.LookupPrivilegeValue(null, "SeShutdownPrivilege", out tokenPrivileges.Privileges[0].Luid))
        {
            int outError = Marshal.GetLastWin32Error();
            Log.Error("Failed to lookup shutdown privilege: {Error}", outError);
            return new SafeFileHandle();
        }

        if (!PInvoke.AdjustTokenPrivileges(tokenHandle, false, &tokenPrivileges, 0, null, null))
        {
            int outError = Marshal.GetLastWin32Error();
            Log.Error("Failed to adjust token privileges: {Error}", outError);
            return new SafeFileHandle();
        }

        // AdjustTokenPrivileges reports success even when the token lacks the privilege. Only the
        // last error, ERROR_NOT_ALL_ASSIGNED, reveals this, so it is checked separately.
        int adjustError = Marshal.GetLastWin32Error();
        if (adjustError != 0)
        {
            Log.Error("Privilege not held: {Error}", adjustError);
            return new SafeFileHandle();
        }

        return tokenHandle;
    }

    internal static unsafe void DisableShutdownPrivileges(SafeFileHandle tokenHandle)
    {
        Windows.Win32.Security.TOKEN_PRIVILEGES tokenPrivileges = new() { PrivilegeCount = 1 };
        // An attribute value of zero disables the privilege, which stays in the token.
        tokenPrivileges.Privileges[0].Attributes = 0;

        if (!PInvoke.LookupPrivilegeValue(null, "SeShutdownPrivilege", out tokenPrivileges.Privileges[0].Luid))
        {
            int outError = Marshal.GetLastWin32Error();
            Log.Error("Failed to lookup shutdown privilege during disable: {Error}", outError);
            return;
        }

        // The result is not checked, so a failed disable is silent.
        PInvoke.AdjustTokenPrivileges(tokenHandle, false, &tokenPrivileges, 0, null, null);
    }
}
