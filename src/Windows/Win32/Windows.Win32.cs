#pragma warning disable 1591

namespace Windows.Win32
{
    namespace Graphics.Gdi
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{Value}")]
        internal readonly struct HBITMAP : global::System.IEquatable<global::Windows.Win32.Graphics.Gdi.HBITMAP>
        {
            internal readonly unsafe void* Value;
            internal unsafe HBITMAP(void* value)
            {
                Value = value;
            }
            internal unsafe HBITMAP(nint value) : this((void*)value)
            {
            }
            internal static global::Windows.Win32.Graphics.Gdi.HBITMAP Null => default;
            internal unsafe bool IsNull => (nuint)(nint)Value == 0;
            public static unsafe implicit operator void*(global::Windows.Win32.Graphics.Gdi.HBITMAP value) => value.Value;
            public static unsafe explicit operator global::Windows.Win32.Graphics.Gdi.HBITMAP(void* value) => new Windows.Win32.Graphics.Gdi.HBITMAP(value);
            public static unsafe bool operator ==(global::Windows.Win32.Graphics.Gdi.HBITMAP left, global::Windows.Win32.Graphics.Gdi.HBITMAP right) => left.Value == right.Value;
            public static bool operator !=(global::Windows.Win32.Graphics.Gdi.HBITMAP left, global::Windows.Win32.Graphics.Gdi.HBITMAP right) => !(left == right);
            public unsafe bool Equals(global::Windows.Win32.Graphics.Gdi.HBITMAP other) => Value == other.Value;
            public override bool Equals(object obj) => obj is global::Windows.Win32.Graphics.Gdi.HBITMAP other && Equals(other);
            public override unsafe int GetHashCode() => (int)Value;
            public override unsafe string ToString() => $"0x{(nuint)Value:x}";
            public static unsafe implicit operator nint(global::Windows.Win32.Graphics.Gdi.HBITMAP value) => (nint)value.Value;
            public static unsafe explicit operator global::Windows.Win32.Graphics.Gdi.HBITMAP(nint value) => new Windows.Win32.Graphics.Gdi.HBITMAP(value.ToPointer());
            public static unsafe explicit operator global::Windows.Win32.Graphics.Gdi.HBITMAP(nuint value) => new Windows.Win32.Graphics.Gdi.HBITMAP(value.ToPointer());
            public static unsafe implicit operator global::Windows.Win32.Graphics.Gdi.HGDIOBJ(global::Windows.Win32.Graphics.Gdi.HBITMAP value) => new Windows.Win32.Graphics.Gdi.HGDIOBJ(value.Value);
        }
    }
}
namespace Windows.Win32
{
    namespace Graphics.Gdi
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
        [global::System.Diagnostics.DebuggerDisplayAttribute("{Value}")]
        internal readonly struct HDC : global::System.IEquatable<global::Windows.Win32.Graphics.Gdi.HDC>
        {
            internal readonly unsafe void* Value;
            internal unsafe HDC(void* value)
            {
                Value = value;
            }
            internal unsafe HDC(nint value) : this((void*)value)
            {
            }
            internal static global::Windows.Win32.Graphics.Gdi.HDC Null => default;
            internal unsafe bool IsNull => (nuint)(nint)Value == 0;
            public static unsafe implicit operator void*(global::Windows.Win32.Graphics.Gdi.HDC value) => value.Value;
            public static unsafe explicit operator global::Windows.Win32.Graphics.Gdi.HDC(void* value) => new Windows.Win32.Graphics.Gdi.HDC(value);
            public static unsafe bool operator ==(global::Windows.Win32.Graphics.Gdi.HDC left, global::Windows.Win32.Graphics.Gdi.HDC right) => left.Value == right.Value;
            public static bool operator !=(global::Windows.Win32.Graphics.Gdi.HDC left, global::Windows.Win32.Graphics.Gdi.HDC right) => !(left == right);
            public unsafe bool Equals(global::Windows.Win32.Graphics.Gdi.HDC other) => Value == other.Value;
            public override bool Equals(object obj) => obj is global::Windows.Win32.Graphics.Gdi.HDC other && Equals(other);
            public override unsafe int GetHashCode() => (int)Value;
            public override unsafe string ToString() => $"0x{(nuint)Value:x}";
            public static unsafe implicit operator nint(global::Windows.Win32.Graphics.Gdi.HDC value) => (nint)value.Value;
            public static unsafe explicit operator global::Windows.Win32.Graphics.Gdi.HDC(nint value) => new Windows.Win32.Graphics.Gdi.HDC(value.ToPointer());
            public static unsafe explicit operator global::Windows.Win32.Graphics.Gdi.HDC(nuint value) => new Windows.Win32.Graphics.Gdi.HDC(value.ToPointer());
        }
    }
    /// <summary>Provides a SafeHandle for BSTR.</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal class SysFreeStringSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly nint INVALID_HANDLE_VALUE = new(0);
        internal SysFreeStringSafeHandle()
            : base(INVALID_HANDLE_VALUE, true)
        {
        }
        internal SysFreeStringSafeHandle(nint preexistingHandle, bool ownsHandle = true)
            : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            SetHandle(preexistingHandle);
        }
        /// <summary>When overridden in a derived class, gets a value indicating whether the handle value is invalid.</summary>
        /// <value><see langword="true" /> if the handle is not valid; otherwise, <see langword="false" />.</value>
        public override bool IsInvalid => false;
        /// <summary>When overridden in a derived class, executes the code required to free the handle.</summary>
        /// <returns>
        /// true if the handle is released successfully; otherwise, in the event of a catastrophic failure, false. In this case, it
        /// generates a releaseHandleFailed MDA Managed Debugging Assistant.
        /// </returns>
        protected override bool ReleaseHandle()
        {
            PInvoke.SysFreeString((global::Windows.Win32.Foundation.BSTR)handle);
            return true;
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IPersistFile_Extensions
    {
        internal static void GetClassID(this Windows.Win32.System.Com.IPersistFile @this, out global::System.Guid pClassID)
        {
            fixed (global::System.Guid* local_pClassID = &pClassID)
            {
                @this.GetClassID(local_pClassID);
            }
        }
        internal static void Load(this Windows.Win32.System.Com.IPersistFile @this, string pszFileName, global::Windows.Win32.System.Com.STGM dwMode)
        {
            fixed (char* local_pszFileName = pszFileName)
            {
                @this.Load((global::Windows.Win32.Foundation.PCWSTR)local_pszFileName, dwMode);
            }
        }
        internal static void Save(this Windows.Win32.System.Com.IPersistFile @this, string pszFileName, Windows.Win32.Foundation.BOOL fRemember)
        {
            fixed (char* local_pszFileName = pszFileName)
            {
                @this.Save((global::Windows.Win32.Foundation.PCWSTR)local_pszFileName, fRemember);
            }
        }
        internal static void SaveCompleted(this Windows.Win32.System.Com.IPersistFile @this, string pszFileName)
        {
            fixed (char* local_pszFileName = pszFileName)
            {
                @this.SaveCompleted((global::Windows.Win32.Foundation.PCWSTR)local_pszFileName);
            }
        }
        internal static void GetCurFile(this Windows.Win32.System.Com.IPersistFile @this, out global::Windows.Win32.Foundation.PWSTR ppszFileName)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_ppszFileName = &ppszFileName)
            {
                @this.GetCurFile(local_ppszFileName);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class UI_Shell_IAssocHandler_Extensions
    {
        internal static void GetName(this Windows.Win32.UI.Shell.IAssocHandler @this, out global::Windows.Win32.Foundation.PWSTR ppsz)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_ppsz = &ppsz)
            {
                @this.GetName(local_ppsz);
            }
        }
        internal static void GetUIName(this Windows.Win32.UI.Shell.IAssocHandler @this, out global::Windows.Win32.Foundation.PWSTR ppsz)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_ppsz = &ppsz)
            {
                @this.GetUIName(local_ppsz);
            }
        }
        internal static void GetIconLocation(this Windows.Win32.UI.Shell.IAssocHandler @this, out global::Windows.Win32.Foundation.PWSTR ppszPath, out int pIndex)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_ppszPath = &ppszPath)
            {
                @this.GetIconLocation(local_ppszPath, out pIndex);
            }
        }
        internal static void MakeDefault(this Windows.Win32.UI.Shell.IAssocHandler @this, string pszDescription)
        {
            fixed (char* local_pszDescription = pszDescription)
            {
                @this.MakeDefault((global::Windows.Win32.Foundation.PCWSTR)local_pszDescription);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class UI_Shell_IEnumAssocHandlers_Extensions
    {
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static void Next(this Windows.Win32.UI.Shell.IEnumAssocHandlers @this, Windows.Win32.UI.Shell.IAssocHandler[] rgelt, uint* pceltFetched)
        {
            @this.Next((uint)(rgelt?.Length ?? 0), rgelt, pceltFetched);
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class UI_Shell_IShellItemImageFactory_Extensions
    {
        internal static void GetImage(this Windows.Win32.UI.Shell.IShellItemImageFactory @this, global::Windows.Win32.Foundation.SIZE size, global::Windows.Win32.UI.Shell.SIIGBF flags, out DeleteObjectSafeHandle phbm)
        {
            global::Windows.Win32.Graphics.Gdi.HBITMAP local_phbm;
            @this.GetImage(size, flags, &local_phbm);
            phbm = new DeleteObjectSafeHandle((nint)local_phbm, true);
        }
    }
    /// <summary>Provides a SafeHandle for UnhookWindowsHookEx.</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal class UnhookWindowsHookExSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly nint INVALID_HANDLE_VALUE = new(-1);
        internal UnhookWindowsHookExSafeHandle()
            : base(INVALID_HANDLE_VALUE, true)
        {
        }
        internal UnhookWindowsHookExSafeHandle(nint preexistingHandle, bool ownsHandle = true)
            : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            SetHandle(preexistingHandle);
        }
        /// <summary>When overridden in a derived class, gets a value indicating whether the handle value is invalid.</summary>
        /// <value><see langword="true" /> if the handle is not valid; otherwise, <see langword="false" />.</value>
        public override bool IsInvalid => handle.ToInt64() == -1L || handle.ToInt64() == 0L;
        /// <summary>When overridden in a derived class, executes the code required to free the handle.</summary>
        /// <returns>
        /// true if the handle is released successfully; otherwise, in the event of a catastrophic failure, false. In this case, it
        /// generates a releaseHandleFailed MDA Managed Debugging Assistant.
        /// </returns>
        protected override bool ReleaseHandle()
        {
            return (bool)PInvoke.UnhookWindowsHookEx((Windows.Win32.UI.WindowsAndMessaging.HHOOK)handle);
        }
    }
    /// <summary>Provides a SafeHandle for UnhookWinEvent.</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal class UnhookWinEventSafeHandle : global::System.Runtime.InteropServices.SafeHandle
    {
        private static readonly nint INVALID_HANDLE_VALUE = new(-1);
        internal UnhookWinEventSafeHandle()
            : base(INVALID_HANDLE_VALUE, true)
        {
        }
        internal UnhookWinEventSafeHandle(nint preexistingHandle, bool ownsHandle = true)
            : base(INVALID_HANDLE_VALUE, ownsHandle)
        {
            SetHandle(preexistingHandle);
        }
        /// <summary>When overridden in a derived class, gets a value indicating whether the handle value is invalid.</summary>
        /// <value><see langword="true" /> if the handle is not valid; otherwise, <see langword="false" />.</value>
        public override bool IsInvalid => handle.ToInt64() == -1L || handle.ToInt64() == 0L;
        /// <summary>When overridden in a derived class, executes the code required to free the handle.</summary>
        /// <returns>
        /// true if the handle is released successfully; otherwise, in the event of a catastrophic failure, false. In this case, it
        /// generates a releaseHandleFailed MDA Managed Debugging Assistant.
        /// </returns>
        protected override bool ReleaseHandle()
        {
            return (bool)PInvoke.UnhookWinEvent((Windows.Win32.UI.Accessibility.HWINEVENTHOOK)handle);
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class UI_Shell_IShellLinkW_Extensions
    {
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static void GetArguments(this Windows.Win32.UI.Shell.IShellLinkW @this, global::System.Span<char> pszArgs)
        {
            fixed (char* local_pszArgs = &pszArgs.GetPinnableReference())
            {
                @this.GetArguments((global::Windows.Win32.Foundation.PWSTR)local_pszArgs, pszArgs.Length);
            }
        }
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static void GetDescription(this Windows.Win32.UI.Shell.IShellLinkW @this, global::System.Span<char> pszName)
        {
            fixed (char* local_pszName = &pszName.GetPinnableReference())
            {
                @this.GetDescription((global::Windows.Win32.Foundation.PWSTR)local_pszName, pszName.Length);
            }
        }
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static void GetIconLocation(this Windows.Win32.UI.Shell.IShellLinkW @this, global::System.Span<char> pszIconPath, out int piIcon)
        {
            fixed (char* local_pszIconPath = &pszIconPath.GetPinnableReference())
            {
                @this.GetIconLocation((global::Windows.Win32.Foundation.PWSTR)local_pszIconPath, pszIconPath.Length, out piIcon);
            }
        }
        internal static void GetIDList(this Windows.Win32.UI.Shell.IShellLinkW @this, out global::Windows.Win32.UI.Shell.Common.ITEMIDLIST* ppidl)
        {
            fixed (global::Windows.Win32.UI.Shell.Common.ITEMIDLIST** local_ppidl = &ppidl)
            {
                @this.GetIDList(local_ppidl);
            }
        }
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static void GetPath(this Windows.Win32.UI.Shell.IShellLinkW @this, global::System.Span<char> pszFile, ref global::Windows.Win32.Storage.FileSystem.WIN32_FIND_DATAW pfd, uint fFlags)
        {
            fixed (global::Windows.Win32.Storage.FileSystem.WIN32_FIND_DATAW* local_pfd = &pfd)
            fixed (char* local_pszFile = &pszFile.GetPinnableReference())
            {
                @this.GetPath((global::Windows.Win32.Foundation.PWSTR)local_pszFile, pszFile.Length, local_pfd, fFlags);
            }
        }
        internal static void GetShowCmd(this Windows.Win32.UI.Shell.IShellLinkW @this, out global::Windows.Win32.UI.WindowsAndMessaging.SHOW_WINDOW_CMD piShowCmd)
        {
            fixed (global::Windows.Win32.UI.WindowsAndMessaging.SHOW_WINDOW_CMD* local_piShowCmd = &piShowCmd)
            {
                @this.GetShowCmd(local_piShowCmd);
            }
        }
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static void GetWorkingDirectory(this Windows.Win32.UI.Shell.IShellLinkW @this, global::System.Span<char> pszDir)
        {
            fixed (char* local_pszDir = &pszDir.GetPinnableReference())
            {
                @this.GetWorkingDirectory((global::Windows.Win32.Foundation.PWSTR)local_pszDir, pszDir.Length);
            }
        }
        internal static void SetArguments(this Windows.Win32.UI.Shell.IShellLinkW @this, string pszArgs)
        {
            fixed (char* local_pszArgs = pszArgs)
            {
                @this.SetArguments((global::Windows.Win32.Foundation.PCWSTR)local_pszArgs);
            }
        }
        internal static void SetDescription(this Windows.Win32.UI.Shell.IShellLinkW @this, string pszName)
        {
            fixed (char* local_pszName = pszName)
            {
                @this.SetDescription((global::Windows.Win32.Foundation.PCWSTR)local_pszName);
            }
        }
        internal static void SetIconLocation(this Windows.Win32.UI.Shell.IShellLinkW @this, string pszIconPath, int iIcon)
        {
            fixed (char* local_pszIconPath = pszIconPath)
            {
                @this.SetIconLocation((global::Windows.Win32.Foundation.PCWSTR)local_pszIconPath, iIcon);
            }
        }
        internal static void SetIDList(this Windows.Win32.UI.Shell.IShellLinkW @this, in global::Windows.Win32.UI.Shell.Common.ITEMIDLIST pidl)
        {
            fixed (global::Windows.Win32.UI.Shell.Common.ITEMIDLIST* local_pidl = &pidl)
            {
                @this.SetIDList(local_pidl);
            }
        }
        internal static void SetPath(this Windows.Win32.UI.Shell.IShellLinkW @this, string pszFile)
        {
            fixed (char* local_pszFile = pszFile)
            {
                @this.SetPath((global::Windows.Win32.Foundation.PCWSTR)local_pszFile);
            }
        }
        internal static void SetRelativePath(this Windows.Win32.UI.Shell.IShellLinkW @this, string pszPathRel, uint dwReserved)
        {
            fixed (char* local_pszPathRel = pszPathRel)
            {
                @this.SetRelativePath((global::Windows.Win32.Foundation.PCWSTR)local_pszPathRel, dwReserved);
            }
        }
        internal static void SetWorkingDirectory(this Windows.Win32.UI.Shell.IShellLinkW @this, string pszDir)
        {
            fixed (char* local_pszDir = pszDir)
            {
                @this.SetWorkingDirectory((global::Windows.Win32.Foundation.PCWSTR)local_pszDir);
            }
        }
    }
    internal struct VariableLengthInlineArray<T>
        where T : unmanaged
    {
        internal T e0;
        internal ref T this[int index]
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
            [global::System.Diagnostics.CodeAnalysis.UnscopedRef]
            get => ref global::System.Runtime.CompilerServices.Unsafe.Add(ref e0, index);
        }
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        [global::System.Diagnostics.CodeAnalysis.UnscopedRef]
        internal global::System.Span<T> AsSpan(int length) => global::System.Runtime.InteropServices.MemoryMarshal.CreateSpan(ref e0, length);
    }
}
#pragma warning restore 1591
