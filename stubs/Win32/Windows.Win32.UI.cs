// Stands in for the Windows.Win32.UI.* types (WindowsAndMessaging, Accessibility, Shell, Shell.Common) that the
// Microsoft.Windows.CsWin32 source generator would have emitted for this project: window enums and handles, shell
// structs and enums, and the shell COM interfaces and coclasses the code uses, with their full vtables in order.
// Written by hand in the generator's shapes; only the members the code uses.
#pragma warning disable CS1591, CS0649

namespace Windows.Win32.UI.WindowsAndMessaging
{
    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HICON
    {
        /// <summary>
        /// Unlike the generated handle struct, this one has no Null field and no == or != operator,
        /// so a handle is compared through Value or IsNull.
        /// </summary>
        internal readonly nint Value;

        internal HICON(nint value) => this.Value = value;

        internal bool IsNull => this.Value == default;

        public static implicit operator nint(HICON value) => value.Value;

        public static explicit operator HICON(nint value) => new HICON(value);
    }

    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HHOOK
    {
        /// <summary>
        /// Unlike the generated HHOOK, this stub has no IsNull, no Null field and no implicit
        /// conversion back to nint, so code reads the raw handle through Value.
        /// </summary>
        internal readonly nint Value;

        internal HHOOK(nint value) => this.Value = value;

        public static explicit operator HHOOK(nint value) => new HHOOK(value);
    }

    /// <summary>
    /// Only SW_HIDE and SW_SHOWNORMAL are declared, while the generated enum lists every SW_
    /// command, so any other command must be cast from its int value here.
    /// </summary>
    internal enum SHOW_WINDOW_CMD : int
    {
        SW_HIDE = 0,
        SW_SHOWNORMAL = 1,
    }

    internal enum WINDOW_LONG_PTR_INDEX : int
    {
        GWL_EXSTYLE = -20,
        GWL_STYLE = -16,
    }

    [global::System.Flags]
    internal enum WINDOW_STYLE : uint
    {
        WS_THICKFRAME = 0x00040000U,
        WS_SYSMENU = 0x00080000U,
    }

    [global::System.Flags]
    internal enum WINDOW_EX_STYLE : uint
    {
        WS_EX_TRANSPARENT = 0x00000020U,
        WS_EX_TOOLWINDOW = 0x00000080U,
        WS_EX_APPWINDOW = 0x00040000U,
        WS_EX_LAYERED = 0x00080000U,
    }

    [global::System.Flags]
    internal enum SET_WINDOW_POS_FLAGS : uint
    {
        SWP_NOSIZE = 0x0001U,
        SWP_NOMOVE = 0x0002U,
        SWP_NOZORDER = 0x0004U,
        SWP_NOACTIVATE = 0x0010U,
        SWP_DRAWFRAME = 0x0020U,
    }
}

namespace Windows.Win32.UI.Accessibility
{
    [global::System.Diagnostics.DebuggerDisplay("{Value}")]
    internal readonly partial struct HWINEVENTHOOK
    {
        /// <summary>
        /// As with HHOOK, this stub lacks the IsNull property and the implicit conversion to nint
        /// that the generated handle struct provides.
        /// </summary>
        internal readonly nint Value;

        internal HWINEVENTHOOK(nint value) => this.Value = value;

        public static explicit operator HWINEVENTHOOK(nint value) => new HWINEVENTHOOK(value);
    }
}

namespace Windows.Win32.UI.Shell.Common
{
    internal partial struct SHITEMID
    {
        internal ushort cb;

        internal global::Windows.Win32.VariableLengthInlineArray<byte> abID;
    }

    /// <summary>An item identifier list (PIDL); only ever handled through a pointer.</summary>
    internal partial struct ITEMIDLIST
    {
        internal SHITEMID mkid;
    }
}

namespace Windows.Win32.UI.Shell
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::Windows.Win32.Foundation;

    internal enum SHCNE_ID : uint
    {
        SHCNE_UPDATEDIR = 0x00001000U,
    }

    [Flags]
    internal enum SHCNF_FLAGS : uint
    {
        SHCNF_IDLIST = 0x0000U,
    }

    internal enum ASSOCSTR : int
    {
        ASSOCSTR_EXECUTABLE = 2,
        ASSOCSTR_FRIENDLYAPPNAME = 4,
        ASSOCSTR_APPID = 21,
    }

    [Flags]
    internal enum SIIGBF : int
    {
        SIIGBF_BIGGERSIZEOK = 0x00000001,
        SIIGBF_ICONONLY = 0x00000004,
    }

    [Flags]
    internal enum SLGP_FLAGS : int
    {
        SLGP_RAWPATH = 0x00000004,
    }

    [Flags]
    internal enum SHGFI_FLAGS : uint
    {
        SHGFI_LARGEICON = 0x00000000U,
        SHGFI_SMALLICON = 0x00000001U,
        SHGFI_ICON = 0x00000100U,
    }

    /// <summary>Describes a shell file operation (SHFileOperation). Packed to 1 byte on 32-bit Windows only.</summary>
    internal partial struct SHFILEOPSTRUCTW
    {
        internal HWND hwnd;

        internal uint wFunc;

        internal PCZZWSTR pFrom;

        internal PCZZWSTR pTo;

        internal ushort fFlags;

        internal BOOL fAnyOperationsAborted;

        internal unsafe void* hNameMappings;

        internal PCWSTR lpszProgressTitle;
    }

    /// <summary>Describes a ShellExecuteEx call.</summary>
    internal partial struct SHELLEXECUTEINFOW
    {
        internal uint cbSize;

        internal uint fMask;

        internal HWND hwnd;

        internal PCWSTR lpVerb;

        internal PCWSTR lpFile;

        internal PCWSTR lpParameters;

        internal PCWSTR lpDirectory;

        internal int nShow;

        internal HINSTANCE hInstApp;

        internal unsafe void* lpIDList;

        internal PCWSTR lpClass;

        internal global::System.IntPtr hkeyClass;

        internal uint dwHotKey;

        internal global::System.IntPtr hIconOrMonitor;

        internal HANDLE hProcess;
    }

    /// <summary>Receives file information from SHGetFileInfo.</summary>
    internal partial struct SHFILEINFOW
    {
        internal global::Windows.Win32.UI.WindowsAndMessaging.HICON hIcon;

        internal int iIcon;

        internal uint dwAttributes;

        internal __char_260 szDisplayName;

        internal __char_80 szTypeName;

        internal unsafe partial struct __char_260
        {
            internal fixed char Value[260];
        }

        internal unsafe partial struct __char_80
        {
            internal fixed char Value[80];
        }
    }

    [ComImport, Guid("000214F9-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IShellLinkW
    {
        unsafe void GetPath(PWSTR pszFile, int cch, [Optional] global::Windows.Win32.Storage.FileSystem.WIN32_FIND_DATAW* pfd, uint fFlags);

        unsafe void GetIDList(global::Windows.Win32.UI.Shell.Common.ITEMIDLIST** ppidl);

        unsafe void SetIDList(global::Windows.Win32.UI.Shell.Common.ITEMIDLIST* pidl);

        void GetDescription(PWSTR pszName, int cch);

        void SetDescription(PCWSTR pszName);

        void GetWorkingDirectory(PWSTR pszDir, int cch);

        void SetWorkingDirectory(PCWSTR pszDir);

        void GetArguments(PWSTR pszArgs, int cch);

        void SetArguments(PCWSTR pszArgs);

        void GetHotkey(out ushort pwHotkey);

        void SetHotkey(ushort wHotkey);

        unsafe void GetShowCmd(global::Windows.Win32.UI.WindowsAndMessaging.SHOW_WINDOW_CMD* piShowCmd);

        void SetShowCmd(global::Windows.Win32.UI.WindowsAndMessaging.SHOW_WINDOW_CMD iShowCmd);

        void GetIconLocation(PWSTR pszIconPath, int cch, out int piIcon);

        void SetIconLocation(PCWSTR pszIconPath, int iIcon);

        void SetRelativePath(PCWSTR pszPathRel, uint dwReserved);

        void Resolve(HWND hwnd, uint fFlags);

        void SetPath(PCWSTR pszFile);
    }

    /// <summary>The shell link coclass (CLSID_ShellLink); cast to IShellLinkW or IPersistFile.</summary>
    [ComImport, Guid("00021401-0000-0000-C000-000000000046")]
    internal class ShellLink
    {
    }

    [ComImport, Guid("973810AE-9599-4B88-9E4D-6EE98C9552DA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IEnumAssocHandlers
    {
        unsafe void Next(uint celt, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] IAssocHandler[] rgelt, [Optional] uint* pceltFetched);
    }

    [ComImport, Guid("F04061AC-1659-4A3F-A954-775AA57FC083"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IAssocHandler
    {
        unsafe void GetName(PWSTR* ppsz);

        unsafe void GetUIName(PWSTR* ppsz);

        unsafe void GetIconLocation(PWSTR* ppszPath, out int pIndex);

        [PreserveSig]
        HRESULT IsRecommended();

        void MakeDefault(PCWSTR pszDescription);

        void Invoke([MarshalAs(UnmanagedType.Interface)] object pdo);

        void CreateInvoker([MarshalAs(UnmanagedType.Interface)] object pdo, [MarshalAs(UnmanagedType.Interface)] out object ppInvoker);
    }

    [ComImport, Guid("BCC18B79-BA16-442F-80C4-8A59C30C463B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IShellItemImageFactory
    {
        unsafe void GetImage(SIZE size, SIIGBF flags, global::Windows.Win32.Graphics.Gdi.HBITMAP* phbm);
    }
}
