/*
 * Starts programs or opens paths in three ways: through a file manager, unelevated under the
 * desktop shell's user token, or elevated through the shell's runas verb. Each method gives an
 * existing rooted file its own folder as the working directory and otherwise leaves the working
 * directory null. In the token path, each failing Win32 step logs its last error and ends the call
 * without launching anything.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using Brireno.Utils;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.Security;
using Windows.Win32.System.Threading;

namespace Brireno;

internal static class ProcessLauncher
{
    public static void LaunchThroughExplorer(string path)
    {
        string? _workingDir = null;
        // For example, C:\Tools\a.exe gets C:\Tools, while a directory or a relative name keeps
        // null.
        if (System.IO.File.Exists(path) && System.IO.Path.IsPathRooted(path))
        {
            _workingDir = System.IO.Path.GetDirectoryName(path);
        }

        string _explorer = "explorer.exe";
        // A configured custom file manager is used only for directories. Files always go to
        // explorer.exe.
        if (Directory.Exists(path) && Explorer.GetCustomFileExplorer() is {} _customExplorer)
        {
            _explorer = _customExplorer;
        }

        // The quotes keep a path with spaces together as one argument.
        Process.Start(new ProcessStartInfo(_explorer) { WorkingDirectory = _workingDir, Arguments = $"\"{path}\"" });
    }

    public static unsafe void RunWithNormalElevation(string path, string arguments)
    {
        string? _workingDir = null;
        if (System.IO.File.Exists(path) && System.IO.Path.IsPathRooted(path))
        {
            _workingDir = System.IO.Path.GetDirectoryName(path);
        }

        // The shell window's process holds the interactive user's normal token. That token is
        // borrowed so the child does not take on this process's elevation.
        HWND _shellWindow = PInvoke.GetShellWindow();
        if (_shellWindow == IntPtr.Zero)
        {
            App.log.Error("Failed to get shell window handle. {Error}", Marshal.GetLastWin32Error());
            return;
        }

        uint _pid = 0;
        PInvoke.GetWindowThreadProcessId(_shellWindow, &_pid);

        using var _process = PInvoke.OpenProcess_SafeHandle((PROCESS_ACCESS_RIGHTS)MaximumAllowed,
            false, _pid);
        if (_process.IsInvalid)
        {
            App.log.Error("Failed to open process handle for explorer.exe. {Error}", Marshal.GetLastWin32Error());
            return;
        }

        // These rights are what DuplicateTokenEx and CreateProcessAsUser need from the source
        // token.
        if (!PInvoke.OpenProcessToken(_process, TOKEN_ACCESS_MASK.TOKEN_ASSIGN_PRIMARY | TOKEN_ACCESS_MASK.TOKEN_DUPLICATE | TOKEN_ACCESS_MASK.TOKEN_QUERY, out var _tokenHandle))
        {
            App.log.Error("Failed to open process token for explorer.exe. {Error}", Marshal.GetLastWin32Error());
            return;
        }

        using var _token = _tokenHandle;
        // CreateProcessAsUser takes a primary token, so the shell's token is duplicated as
        // TokenPrimary.
        if (!PInvoke.DuplicateTokenEx(_tokenHandle, (TOKEN_ACCESS_MASK)MaximumAllowed, null, SECURITY_IMPERSONATION_LEVEL.SecurityImpersonation, TOKEN_TYPE.TokenPrimary, out var _userhandle))
        {
            App.log.Error("Failed to duplicate token from explorer.exe. {Error}", Marshal.GetLastWin32Error());
            return;
        }

        using var _user = _userhandle;

        var _startupInfo = new STARTUPINFOW { cb = (uint)Marshal.SizeOf<STARTUPINFOW>() };
        // For example, path C:\a b\x.exe with arguments -v gives "C:\a b\x.exe" -v.
        string _command = string.IsNullOrEmpty(arguments) ? $"\"{path}\"" : $"\"{path}\" {arguments}";
        // CreateProcessW may write into its command line, so it gets a writable copy one char
        // longer, which leaves a trailing zero terminator.
        var _commandSpan = new char[_command.Length + 1].AsSpan();
        _command.AsSpan().CopyTo(_commandSpan);

        if (!PInvoke.CreateProcessAsUser(_user, null, ref _commandSpan, null, null,
                false, PROCESS_CREATION_FLAGS.CREATE_NEW_CONSOLE, null, _workingDir, in _startupInfo, out var _processInfo))
        {
            App.log.Error("Failed to create process as user: {Error}", Marshal.GetLastWin32Error());
            return;
        }

        // Clean up handles - we don't need them, so close them.
        PInvoke.CloseHandle(_processInfo.hProcess);
        PInvoke.CloseHandle(_processInfo.hThread);
    }

    public static void RunAsAdministrator(string path, string? args)
    {
        string? _workingDir = null;
        if (System.IO.File.Exists(path) && System.IO.Path.IsPathRooted(path))
        {
            _workingDir = System.IO.Path.GetDirectoryName(path);
        }

        // The runas verb needs ShellExecute, which is not the default on .NET 8, so
        // UseShellExecute is set to true.
        var _procStartInfo = new ProcessStartInfo(path) { WorkingDirectory = _workingDir, Verb = "runas", UseShellExecute = true };

        // Null leaves Arguments empty, and an empty string is assigned as it is.
        if (args is not null)
        {
            _procStartInfo.Arguments = args;
        }

        // The runas verb brings up the UAC prompt. If the user declines, Process.Start throws, and
        // the exception is not caught here.
        Process.Start(_procStartInfo);
    }

    /// <summary>
    /// MAXIMUM_ALLOWED access, which asks for every right the caller may be granted.
    /// </summary>
    private const uint MaximumAllowed = 0x2000000;
}
