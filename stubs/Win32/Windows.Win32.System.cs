// Stands in for the Windows.Win32.System.* types (Com, Threading, Shutdown, Recovery,
// ApplicationInstallationAndServicing) that the Microsoft.Windows.CsWin32 source generator would have emitted for
// this project, and for the namespaces the code imports without using a type from them (System.DataExchange,
// System.ProcessStatus). Written by hand in the generator's shapes; only the members the code uses.
// STGM stands here because the committed System/Com file that also holds it is left out of the build.
#pragma warning disable CS1591, CS0649

namespace Windows.Win32.System.Com
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::Windows.Win32.Foundation;

    [Flags]
    internal enum COINIT : int
    {
        COINIT_APARTMENTTHREADED = 0x2,
        COINIT_DISABLE_OLE1DDE = 0x4,
    }

    [Flags]
    internal enum CLSCTX : uint
    {
        CLSCTX_INPROC_SERVER = 0x1U,
        CLSCTX_LOCAL_SERVER = 0x4U,
    }

    [Flags]
    internal enum STGM : uint
    {
        STGM_DIRECT = 0x00000000U,
    }

    [ComImport, Guid("0000010B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPersistFile
    {
        unsafe void GetClassID(Guid* pClassID);

        [PreserveSig]
        HRESULT IsDirty();

        void Load(PCWSTR pszFileName, STGM dwMode);

        void Save(PCWSTR pszFileName, BOOL fRemember);

        void SaveCompleted(PCWSTR pszFileName);

        unsafe void GetCurFile(PWSTR* ppszFileName);
    }

    /// <summary>A bind context; the code only ever passes null for it (SHCreateItemFromParsingName), so no member is declared.</summary>
    [ComImport, Guid("0000000E-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IBindCtx
    {
    }
}

namespace Windows.Win32.System.Threading
{
    using global::Windows.Win32.Foundation;

    [global::System.Flags]
    internal enum PROCESS_ACCESS_RIGHTS : uint
    {
        PROCESS_QUERY_LIMITED_INFORMATION = 0x00001000U,
    }

    internal enum PROCESS_NAME_FORMAT : uint
    {
        PROCESS_NAME_WIN32 = 0U,
    }

    [global::System.Flags]
    internal enum PROCESS_CREATION_FLAGS : uint
    {
        CREATE_NEW_CONSOLE = 0x00000010U,
    }

    [global::System.Flags]
    internal enum STARTUPINFOW_FLAGS : uint
    {
    }

    internal partial struct STARTUPINFOW
    {
        internal uint cb;

        internal PWSTR lpReserved;

        internal PWSTR lpDesktop;

        internal PWSTR lpTitle;

        internal uint dwX;

        internal uint dwY;

        internal uint dwXSize;

        internal uint dwYSize;

        internal uint dwXCountChars;

        internal uint dwYCountChars;

        internal uint dwFillAttribute;

        internal STARTUPINFOW_FLAGS dwFlags;

        internal ushort wShowWindow;

        internal ushort cbReserved2;

        internal unsafe byte* lpReserved2;

        internal HANDLE hStdInput;

        internal HANDLE hStdOutput;

        internal HANDLE hStdError;
    }

    internal partial struct PROCESS_INFORMATION
    {
        internal HANDLE hProcess;

        internal HANDLE hThread;

        internal uint dwProcessId;

        internal uint dwThreadId;
    }
}

namespace Windows.Win32.System.Shutdown
{
    [global::System.Flags]
    internal enum EXIT_WINDOWS_FLAGS : uint
    {
        EWX_LOGOFF = 0x00000000U,
    }

    [global::System.Flags]
    internal enum SHUTDOWN_REASON : uint
    {
        SHTDN_REASON_MAJOR_APPLICATION = 0x00040000U,
        SHTDN_REASON_FLAG_PLANNED = 0x80000000U,
    }
}

namespace Windows.Win32.System.Recovery
{
    [global::System.Flags]
    internal enum REGISTER_APPLICATION_RESTART_FLAGS : uint
    {
    }
}

namespace Windows.Win32.System.ApplicationInstallationAndServicing
{
    /// <summary>The state of an installed component; MsiGetComponentPath returns a positive value when the component is present.</summary>
    internal enum INSTALLSTATE : int
    {
    }
}

// Imported by files that use nothing from them; the namespaces only have to exist.
namespace Windows.Win32.System.DataExchange
{
}

namespace Windows.Win32.System.ProcessStatus
{
}
