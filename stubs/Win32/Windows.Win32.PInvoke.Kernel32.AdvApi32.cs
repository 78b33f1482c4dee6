// Stands in for the KERNEL32.dll and ADVAPI32.dll parts of Windows.Win32.PInvoke that the
// Microsoft.Windows.CsWin32 source generator would have emitted for this project: real declarations of those DLLs'
// exports (processes, tokens, privileges, shutdown, credentials, restart registration, profile strings), plus the
// generator's friendly overloads where the code calls those. Only the functions and constants the code uses.
// InitiateSystemShutdownEx has exactly one overload, so that `(null, null, ...)` calls are not ambiguous.
#pragma warning disable CS1591

namespace Windows.Win32
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::Microsoft.Win32.SafeHandles;
    using global::Windows.Win32.Foundation;
    using global::Windows.Win32.Security;
    using global::Windows.Win32.Security.Credentials;
    using global::Windows.Win32.System.Threading;

    internal static partial class PInvoke
    {
        internal const uint MAX_PATH = 260U;

        // ---------------------------------------------------------------- KERNEL32.dll

        [DllImport("KERNEL32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HANDLE OpenProcess(PROCESS_ACCESS_RIGHTS dwDesiredAccess, BOOL bInheritHandle, uint dwProcessId);

        /// <inheritdoc cref="OpenProcess(PROCESS_ACCESS_RIGHTS, BOOL, uint)"/>
        internal static SafeFileHandle OpenProcess_SafeHandle(PROCESS_ACCESS_RIGHTS dwDesiredAccess, BOOL bInheritHandle, uint dwProcessId)
        {
            HANDLE __result = OpenProcess(dwDesiredAccess, bInheritHandle, dwProcessId);
            return new SafeFileHandle(__result, ownsHandle: true);
        }

        [DllImport("KERNEL32.dll", ExactSpelling = true, EntryPoint = "QueryFullProcessImageNameW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL QueryFullProcessImageName(HANDLE hProcess, PROCESS_NAME_FORMAT dwFlags, PWSTR lpExeName, uint* lpdwSize);

        /// <inheritdoc cref="QueryFullProcessImageName(HANDLE, PROCESS_NAME_FORMAT, PWSTR, uint*)"/>
        internal static unsafe BOOL QueryFullProcessImageName(SafeHandle hProcess, PROCESS_NAME_FORMAT dwFlags, Span<char> lpExeName, ref uint lpdwSize)
        {
            bool hProcessAddRef = false;
            try
            {
                fixed (uint* lpdwSizeLocal = &lpdwSize)
                fixed (char* lpExeNameLocal = lpExeName)
                {
                    hProcess.DangerousAddRef(ref hProcessAddRef);
                    HANDLE hProcessLocal = (HANDLE)hProcess.DangerousGetHandle();
                    return QueryFullProcessImageName(hProcessLocal, dwFlags, lpExeNameLocal, lpdwSizeLocal);
                }
            }
            finally
            {
                if (hProcessAddRef)
                {
                    hProcess.DangerousRelease();
                }
            }
        }

        [DllImport("KERNEL32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL CloseHandle(HANDLE hObject);

        [DllImport("KERNEL32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HANDLE GetCurrentProcess();

        [DllImport("KERNEL32.dll", ExactSpelling = true, EntryPoint = "GetPrivateProfileStringW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint GetPrivateProfileString(PCWSTR lpAppName, PCWSTR lpKeyName, PCWSTR lpDefault, PWSTR lpReturnedString, uint nSize, PCWSTR lpFileName);

        /// <inheritdoc cref="GetPrivateProfileString(PCWSTR, PCWSTR, PCWSTR, PWSTR, uint, PCWSTR)"/>
        internal static unsafe uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, Span<char> lpReturnedString, string lpFileName)
        {
            fixed (char* lpFileNameLocal = lpFileName)
            fixed (char* lpReturnedStringLocal = lpReturnedString)
            fixed (char* lpDefaultLocal = lpDefault)
            fixed (char* lpKeyNameLocal = lpKeyName)
            fixed (char* lpAppNameLocal = lpAppName)
            {
                return GetPrivateProfileString(lpAppNameLocal, lpKeyNameLocal, lpDefaultLocal, lpReturnedStringLocal, (uint)lpReturnedString.Length, lpFileNameLocal);
            }
        }

        [DllImport("KERNEL32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HRESULT RegisterApplicationRestart(PCWSTR pwzCommandline, global::Windows.Win32.System.Recovery.REGISTER_APPLICATION_RESTART_FLAGS dwFlags);

        /// <inheritdoc cref="RegisterApplicationRestart(PCWSTR, global::Windows.Win32.System.Recovery.REGISTER_APPLICATION_RESTART_FLAGS)"/>
        internal static unsafe HRESULT RegisterApplicationRestart(string pwzCommandline, global::Windows.Win32.System.Recovery.REGISTER_APPLICATION_RESTART_FLAGS dwFlags)
        {
            fixed (char* pwzCommandlineLocal = pwzCommandline)
            {
                return RegisterApplicationRestart(pwzCommandlineLocal, dwFlags);
            }
        }

        [DllImport("KERNEL32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HRESULT UnregisterApplicationRestart();

        [DllImport("KERNEL32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HLOCAL LocalFree(HLOCAL hMem);

        // ---------------------------------------------------------------- ADVAPI32.dll

        [DllImport("ADVAPI32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL OpenProcessToken(HANDLE ProcessHandle, TOKEN_ACCESS_MASK DesiredAccess, HANDLE* TokenHandle);

        /// <inheritdoc cref="OpenProcessToken(HANDLE, TOKEN_ACCESS_MASK, HANDLE*)"/>
        internal static unsafe BOOL OpenProcessToken(SafeHandle ProcessHandle, TOKEN_ACCESS_MASK DesiredAccess, out SafeFileHandle TokenHandle)
        {
            bool ProcessHandleAddRef = false;
            try
            {
                HANDLE TokenHandleLocal;
                ProcessHandle.DangerousAddRef(ref ProcessHandleAddRef);
                HANDLE ProcessHandleLocal = (HANDLE)ProcessHandle.DangerousGetHandle();
                BOOL __result = OpenProcessToken(ProcessHandleLocal, DesiredAccess, &TokenHandleLocal);
                TokenHandle = new SafeFileHandle(TokenHandleLocal, ownsHandle: true);
                return __result;
            }
            finally
            {
                if (ProcessHandleAddRef)
                {
                    ProcessHandle.DangerousRelease();
                }
            }
        }

        [DllImport("ADVAPI32.dll", ExactSpelling = true, EntryPoint = "LookupPrivilegeValueW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL LookupPrivilegeValue(PCWSTR lpSystemName, PCWSTR lpName, LUID* lpLuid);

        /// <inheritdoc cref="LookupPrivilegeValue(PCWSTR, PCWSTR, LUID*)"/>
        internal static unsafe BOOL LookupPrivilegeValue(string lpSystemName, string lpName, out LUID lpLuid)
        {
            fixed (LUID* lpLuidLocal = &lpLuid)
            fixed (char* lpNameLocal = lpName)
            fixed (char* lpSystemNameLocal = lpSystemName)
            {
                return LookupPrivilegeValue(lpSystemNameLocal, lpNameLocal, lpLuidLocal);
            }
        }

        [DllImport("ADVAPI32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL AdjustTokenPrivileges(HANDLE TokenHandle, BOOL DisableAllPrivileges, [Optional] TOKEN_PRIVILEGES* NewState, uint BufferLength, [Optional] TOKEN_PRIVILEGES* PreviousState, [Optional] uint* ReturnLength);

        /// <inheritdoc cref="AdjustTokenPrivileges(HANDLE, BOOL, TOKEN_PRIVILEGES*, uint, TOKEN_PRIVILEGES*, uint*)"/>
        /// <remarks>The last error is set even on success: ERROR_NOT_ALL_ASSIGNED when the token lacks a privilege.</remarks>
        internal static unsafe BOOL AdjustTokenPrivileges(SafeHandle TokenHandle, BOOL DisableAllPrivileges, [Optional] TOKEN_PRIVILEGES* NewState, uint BufferLength, [Optional] TOKEN_PRIVILEGES* PreviousState, [Optional] uint* ReturnLength)
        {
            bool TokenHandleAddRef = false;
            try
            {
                TokenHandle.DangerousAddRef(ref TokenHandleAddRef);
                HANDLE TokenHandleLocal = (HANDLE)TokenHandle.DangerousGetHandle();
                return AdjustTokenPrivileges(TokenHandleLocal, DisableAllPrivileges, NewState, BufferLength, PreviousState, ReturnLength);
            }
            finally
            {
                if (TokenHandleAddRef)
                {
                    TokenHandle.DangerousRelease();
                }
            }
        }

        [DllImport("ADVAPI32.dll", ExactSpelling = true, SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL DuplicateTokenEx(HANDLE hExistingToken, TOKEN_ACCESS_MASK dwDesiredAccess, [Optional] SECURITY_ATTRIBUTES* lpTokenAttributes, SECURITY_IMPERSONATION_LEVEL ImpersonationLevel, TOKEN_TYPE TokenType, HANDLE* phNewToken);

        /// <inheritdoc cref="DuplicateTokenEx(HANDLE, TOKEN_ACCESS_MASK, SECURITY_ATTRIBUTES*, SECURITY_IMPERSONATION_LEVEL, TOKEN_TYPE, HANDLE*)"/>
        internal static unsafe BOOL DuplicateTokenEx(SafeHandle hExistingToken, TOKEN_ACCESS_MASK dwDesiredAccess, SECURITY_ATTRIBUTES? lpTokenAttributes, SECURITY_IMPERSONATION_LEVEL ImpersonationLevel, TOKEN_TYPE TokenType, out SafeFileHandle phNewToken)
        {
            bool hExistingTokenAddRef = false;
            try
            {
                HANDLE phNewTokenLocal;
                hExistingToken.DangerousAddRef(ref hExistingTokenAddRef);
                HANDLE hExistingTokenLocal = (HANDLE)hExistingToken.DangerousGetHandle();
                SECURITY_ATTRIBUTES lpTokenAttributesLocal = lpTokenAttributes ?? default(SECURITY_ATTRIBUTES);
                BOOL __result = DuplicateTokenEx(hExistingTokenLocal, dwDesiredAccess, lpTokenAttributes.HasValue ? &lpTokenAttributesLocal : null, ImpersonationLevel, TokenType, &phNewTokenLocal);
                phNewToken = new SafeFileHandle(phNewTokenLocal, ownsHandle: true);
                return __result;
            }
            finally
            {
                if (hExistingTokenAddRef)
                {
                    hExistingToken.DangerousRelease();
                }
            }
        }

        [DllImport("ADVAPI32.dll", ExactSpelling = true, EntryPoint = "CreateProcessAsUserW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CreateProcessAsUser(HANDLE hToken, PCWSTR lpApplicationName, PWSTR lpCommandLine, [Optional] SECURITY_ATTRIBUTES* lpProcessAttributes, [Optional] SECURITY_ATTRIBUTES* lpThreadAttributes, BOOL bInheritHandles, PROCESS_CREATION_FLAGS dwCreationFlags, [Optional] void* lpEnvironment, PCWSTR lpCurrentDirectory, STARTUPINFOW* lpStartupInfo, PROCESS_INFORMATION* lpProcessInformation);

        /// <inheritdoc cref="CreateProcessAsUser(HANDLE, PCWSTR, PWSTR, SECURITY_ATTRIBUTES*, SECURITY_ATTRIBUTES*, BOOL, PROCESS_CREATION_FLAGS, void*, PCWSTR, STARTUPINFOW*, PROCESS_INFORMATION*)"/>
        /// <param name="lpCommandLine">A writable, null-terminated command line; CreateProcessAsUserW may modify it.</param>
        internal static unsafe BOOL CreateProcessAsUser(SafeHandle hToken, string lpApplicationName, ref Span<char> lpCommandLine, SECURITY_ATTRIBUTES? lpProcessAttributes, SECURITY_ATTRIBUTES? lpThreadAttributes, BOOL bInheritHandles, PROCESS_CREATION_FLAGS dwCreationFlags, void* lpEnvironment, string lpCurrentDirectory, in STARTUPINFOW lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation)
        {
            if (!lpCommandLine.IsEmpty && lpCommandLine.LastIndexOf('\0') == -1)
            {
                throw new ArgumentException("Required null terminator missing.", "lpCommandLine");
            }

            bool hTokenAddRef = false;
            try
            {
                fixed (PROCESS_INFORMATION* lpProcessInformationLocal = &lpProcessInformation)
                fixed (STARTUPINFOW* lpStartupInfoLocal = &lpStartupInfo)
                fixed (char* lpCurrentDirectoryLocal = lpCurrentDirectory)
                fixed (char* plpCommandLine = lpCommandLine)
                fixed (char* lpApplicationNameLocal = lpApplicationName)
                {
                    hToken.DangerousAddRef(ref hTokenAddRef);
                    HANDLE hTokenLocal = (HANDLE)hToken.DangerousGetHandle();
                    SECURITY_ATTRIBUTES lpProcessAttributesLocal = lpProcessAttributes ?? default(SECURITY_ATTRIBUTES);
                    SECURITY_ATTRIBUTES lpThreadAttributesLocal = lpThreadAttributes ?? default(SECURITY_ATTRIBUTES);
                    PWSTR wstrlpCommandLine = plpCommandLine;
                    BOOL __result = CreateProcessAsUser(hTokenLocal, lpApplicationNameLocal, wstrlpCommandLine, lpProcessAttributes.HasValue ? &lpProcessAttributesLocal : null, lpThreadAttributes.HasValue ? &lpThreadAttributesLocal : null, bInheritHandles, dwCreationFlags, lpEnvironment, lpCurrentDirectoryLocal, lpStartupInfoLocal, lpProcessInformationLocal);
                    lpCommandLine = lpCommandLine.Slice(0, wstrlpCommandLine.ToString().Length);
                    return __result;
                }
            }
            finally
            {
                if (hTokenAddRef)
                {
                    hToken.DangerousRelease();
                }
            }
        }

        [DllImport("ADVAPI32.dll", ExactSpelling = true, EntryPoint = "InitiateSystemShutdownExW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL InitiateSystemShutdownEx(PWSTR lpMachineName, PWSTR lpMessage, uint dwTimeout, BOOL bForceAppsClosed, BOOL bRebootAfterShutdown, global::Windows.Win32.System.Shutdown.SHUTDOWN_REASON dwReason);

        [DllImport("ADVAPI32.dll", ExactSpelling = true, EntryPoint = "CredReadW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CredRead(PCWSTR TargetName, CRED_TYPE Type, uint Flags, CREDENTIALW** Credential);

        [DllImport("ADVAPI32.dll", ExactSpelling = true, EntryPoint = "CredWriteW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL CredWrite(CREDENTIALW* Credential, uint Flags);

        /// <inheritdoc cref="CredWrite(CREDENTIALW*, uint)"/>
        internal static unsafe BOOL CredWrite(in CREDENTIALW Credential, uint Flags)
        {
            fixed (CREDENTIALW* CredentialLocal = &Credential)
            {
                return CredWrite(CredentialLocal, Flags);
            }
        }

        [DllImport("ADVAPI32.dll", ExactSpelling = true, EntryPoint = "CredDeleteW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern BOOL CredDelete(PCWSTR TargetName, CRED_TYPE Type, uint Flags);

        [DllImport("ADVAPI32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void CredFree(void* Buffer);
    }
}
