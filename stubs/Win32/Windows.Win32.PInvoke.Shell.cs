// Stands in for the SHELL32.dll and SHLWAPI.dll parts of Windows.Win32.PInvoke that the Microsoft.Windows.CsWin32
// source generator would have emitted for this project: real declarations of those DLLs' exports (recycle bin,
// shell notifications, file operations, associations, shell items, icons, ShellExecute, command-line parsing,
// localized names), plus the generator's friendly overloads where the code calls those. Only what the code uses.
// ExtractIcon also has a two-argument overload (no module handle), which is how the code calls it.
#pragma warning disable CS1591

namespace Windows.Win32
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::Windows.Win32.Foundation;
    using global::Windows.Win32.UI.Shell;
    using global::Windows.Win32.UI.WindowsAndMessaging;

    internal static partial class PInvoke
    {
        internal const uint SHERB_NOCONFIRMATION = 0x00000001U;
        internal const uint SHERB_NOPROGRESSUI = 0x00000002U;
        internal const uint SHERB_NOSOUND = 0x00000004U;

        internal const uint SEE_MASK_INVOKEIDLIST = 0x0000000CU;

        // ---------------------------------------------------------------- SHELL32.dll

        // Private: a public PCWSTR overload would make `SHEmptyRecycleBin(hwnd, null, flags)` ambiguous with the string one.
        [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "SHEmptyRecycleBinW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern HRESULT SHEmptyRecycleBin(HWND hwnd, PCWSTR pszRootPath, uint dwFlags);

        /// <inheritdoc cref="SHEmptyRecycleBin(HWND, PCWSTR, uint)"/>
        internal static unsafe HRESULT SHEmptyRecycleBin(HWND hwnd, string pszRootPath, uint dwFlags)
        {
            fixed (char* pszRootPathLocal = pszRootPath)
            {
                return SHEmptyRecycleBin(hwnd, pszRootPathLocal, dwFlags);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "ILCreateFromPathW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe global::Windows.Win32.UI.Shell.Common.ITEMIDLIST* ILCreateFromPath(PCWSTR pszPath);

        /// <inheritdoc cref="ILCreateFromPath(PCWSTR)"/>
        internal static unsafe global::Windows.Win32.UI.Shell.Common.ITEMIDLIST* ILCreateFromPath(string pszPath)
        {
            fixed (char* pszPathLocal = pszPath)
            {
                return ILCreateFromPath(pszPathLocal);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe void SHChangeNotify(SHCNE_ID wEventId, SHCNF_FLAGS uFlags, [Optional] void* dwItem1, [Optional] void* dwItem2);

        [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "SHFileOperationW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe int SHFileOperation(SHFILEOPSTRUCTW* lpFileOp);

        /// <inheritdoc cref="SHFileOperation(SHFILEOPSTRUCTW*)"/>
        internal static unsafe int SHFileOperation(ref SHFILEOPSTRUCTW lpFileOp)
        {
            fixed (SHFILEOPSTRUCTW* lpFileOpLocal = &lpFileOp)
            {
                return SHFileOperation(lpFileOpLocal);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HRESULT SHAssocEnumHandlers(PCWSTR pszExtra, ASSOC_FILTER afFilter, out IEnumAssocHandlers ppEnumHandler);

        /// <inheritdoc cref="SHAssocEnumHandlers(PCWSTR, ASSOC_FILTER, out IEnumAssocHandlers)"/>
        internal static unsafe HRESULT SHAssocEnumHandlers(string pszExtra, ASSOC_FILTER afFilter, out IEnumAssocHandlers ppEnumHandler)
        {
            fixed (char* pszExtraLocal = pszExtra)
            {
                return SHAssocEnumHandlers(pszExtraLocal, afFilter, out ppEnumHandler);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT SHGetLocalizedName(PCWSTR pszPath, PWSTR pszResModule, uint cch, int* pidsRes);

        /// <inheritdoc cref="SHGetLocalizedName(PCWSTR, PWSTR, uint, int*)"/>
        internal static unsafe HRESULT SHGetLocalizedName(string pszPath, Span<char> pszResModule, out int pidsRes)
        {
            fixed (int* pidsResLocal = &pidsRes)
            fixed (char* pszResModuleLocal = pszResModule)
            fixed (char* pszPathLocal = pszPath)
            {
                return SHGetLocalizedName(pszPathLocal, pszResModuleLocal, (uint)pszResModule.Length, pidsResLocal);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT SHCreateItemFromParsingName(PCWSTR pszPath, global::Windows.Win32.System.Com.IBindCtx pbc, Guid* riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppv);

        /// <inheritdoc cref="SHCreateItemFromParsingName(PCWSTR, global::Windows.Win32.System.Com.IBindCtx, Guid*, out object)"/>
        internal static unsafe HRESULT SHCreateItemFromParsingName(string pszPath, global::Windows.Win32.System.Com.IBindCtx pbc, in Guid riid, out object ppv)
        {
            fixed (Guid* riidLocal = &riid)
            fixed (char* pszPathLocal = pszPath)
            {
                return SHCreateItemFromParsingName(pszPathLocal, pbc, riidLocal, out ppv);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "ExtractIconW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HICON ExtractIcon(HINSTANCE hInst, PCWSTR pszExeFileName, uint nIconIndex);

        /// <inheritdoc cref="ExtractIcon(HINSTANCE, PCWSTR, uint)"/>
        /// <remarks>Reads the icon from a file of the calling process's own choosing, so no module handle is passed. An invalid handle means the file has no icon at that index (or is no icon source).</remarks>
        internal static unsafe DestroyIconSafeHandle ExtractIcon(string pszExeFileName, uint nIconIndex)
        {
            fixed (char* pszExeFileNameLocal = pszExeFileName)
            {
                HICON __result = ExtractIcon(default(HINSTANCE), pszExeFileNameLocal, nIconIndex);
                // ExtractIcon returns 1 when the file is no executable, icon or DLL; that is no icon handle.
                return new DestroyIconSafeHandle(__result == 1 ? 0 : (nint)__result, ownsHandle: true);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "ShellExecuteW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern HINSTANCE ShellExecute(HWND hwnd, PCWSTR lpOperation, PCWSTR lpFile, PCWSTR lpParameters, PCWSTR lpDirectory, SHOW_WINDOW_CMD nShowCmd);

        /// <inheritdoc cref="ShellExecute(HWND, PCWSTR, PCWSTR, PCWSTR, PCWSTR, SHOW_WINDOW_CMD)"/>
        internal static unsafe HINSTANCE ShellExecute(HWND hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, SHOW_WINDOW_CMD nShowCmd)
        {
            fixed (char* lpDirectoryLocal = lpDirectory)
            fixed (char* lpParametersLocal = lpParameters)
            fixed (char* lpFileLocal = lpFile)
            fixed (char* lpOperationLocal = lpOperation)
            {
                return ShellExecute(hwnd, lpOperationLocal, lpFileLocal, lpParametersLocal, lpDirectoryLocal, nShowCmd);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "ShellExecuteExW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe BOOL ShellExecuteEx(SHELLEXECUTEINFOW* pExecInfo);

        /// <inheritdoc cref="ShellExecuteEx(SHELLEXECUTEINFOW*)"/>
        internal static unsafe BOOL ShellExecuteEx(ref SHELLEXECUTEINFOW pExecInfo)
        {
            fixed (SHELLEXECUTEINFOW* pExecInfoLocal = &pExecInfo)
            {
                return ShellExecuteEx(pExecInfoLocal);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "SHGetFileInfoW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe nuint SHGetFileInfo(PCWSTR pszPath, global::Windows.Win32.Storage.FileSystem.FILE_FLAGS_AND_ATTRIBUTES dwFileAttributes, [Optional] SHFILEINFOW* psfi, uint cbFileInfo, SHGFI_FLAGS uFlags);

        /// <inheritdoc cref="SHGetFileInfo(PCWSTR, global::Windows.Win32.Storage.FileSystem.FILE_FLAGS_AND_ATTRIBUTES, SHFILEINFOW*, uint, SHGFI_FLAGS)"/>
        internal static unsafe nuint SHGetFileInfo(string pszPath, global::Windows.Win32.Storage.FileSystem.FILE_FLAGS_AND_ATTRIBUTES dwFileAttributes, ref SHFILEINFOW psfi, uint cbFileInfo, SHGFI_FLAGS uFlags)
        {
            fixed (SHFILEINFOW* psfiLocal = &psfi)
            fixed (char* pszPathLocal = pszPath)
            {
                return SHGetFileInfo(pszPathLocal, dwFileAttributes, psfiLocal, cbFileInfo, uFlags);
            }
        }

        [DllImport("SHELL32.dll", ExactSpelling = true, EntryPoint = "CommandLineToArgvW", SetLastError = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe PWSTR* CommandLineToArgv(PCWSTR lpCmdLine, int* pNumArgs);

        /// <inheritdoc cref="CommandLineToArgv(PCWSTR, int*)"/>
        internal static unsafe PWSTR* CommandLineToArgv(string lpCmdLine, out int pNumArgs)
        {
            fixed (int* pNumArgsLocal = &pNumArgs)
            fixed (char* lpCmdLineLocal = lpCmdLine)
            {
                return CommandLineToArgv(lpCmdLineLocal, pNumArgsLocal);
            }
        }

        // ---------------------------------------------------------------- SHLWAPI.dll

        [DllImport("SHLWAPI.dll", ExactSpelling = true, EntryPoint = "AssocQueryStringW"), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT AssocQueryString(ASSOCF flags, ASSOCSTR str, PCWSTR pszAssoc, PCWSTR pszExtra, PWSTR pszOut, uint* pcchOut);

        /// <inheritdoc cref="AssocQueryString(ASSOCF, ASSOCSTR, PCWSTR, PCWSTR, PWSTR, uint*)"/>
        /// <remarks>An empty <paramref name="pszOut"/> passes a null buffer, so only the needed length is returned.</remarks>
        internal static unsafe HRESULT AssocQueryString(ASSOCF flags, ASSOCSTR str, string pszAssoc, string pszExtra, Span<char> pszOut, ref uint pcchOut)
        {
            fixed (uint* pcchOutLocal = &pcchOut)
            fixed (char* pszOutLocal = pszOut)
            fixed (char* pszExtraLocal = pszExtra)
            fixed (char* pszAssocLocal = pszAssoc)
            {
                return AssocQueryString(flags, str, pszAssocLocal, pszExtraLocal, pszOutLocal, pcchOutLocal);
            }
        }

        [DllImport("SHLWAPI.dll", ExactSpelling = true), DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern unsafe HRESULT SHLoadIndirectString(PCWSTR pszSource, PWSTR pszOutBuf, uint cchOutBuf, [Optional] void** ppvReserved);

        /// <inheritdoc cref="SHLoadIndirectString(PCWSTR, PWSTR, uint, void**)"/>
        internal static unsafe HRESULT SHLoadIndirectString(string pszSource, Span<char> pszOutBuf)
        {
            fixed (char* pszOutBufLocal = pszOutBuf)
            fixed (char* pszSourceLocal = pszSource)
            {
                return SHLoadIndirectString(pszSourceLocal, pszOutBufLocal, (uint)pszOutBuf.Length, null);
            }
        }
    }
}
