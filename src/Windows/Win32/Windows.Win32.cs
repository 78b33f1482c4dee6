#pragma warning disable 1591

namespace Windows.Win32
{
    namespace Graphics.Gdi
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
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
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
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
    internal static unsafe class System_Com_IAdviseSink_Extensions
    {
        internal static void OnDataChange(this Windows.Win32.System.Com.IAdviseSink @this, in global::Windows.Win32.System.Com.FORMATETC pFormatetc, in global::Windows.Win32.System.Com.STGMEDIUM pStgmed)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pFormatetc = &pFormatetc)
            {
                @this.OnDataChange(local_pFormatetc, in pStgmed);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IBindCtx_Extensions
    {
        internal static void SetBindOptions(this Windows.Win32.System.Com.IBindCtx @this, in global::Windows.Win32.System.Com.BIND_OPTS pbindopts)
        {
            fixed (global::Windows.Win32.System.Com.BIND_OPTS* local_pbindopts = &pbindopts)
            {
                @this.SetBindOptions(local_pbindopts);
            }
        }
        internal static void GetBindOptions(this Windows.Win32.System.Com.IBindCtx @this, ref global::Windows.Win32.System.Com.BIND_OPTS pbindopts)
        {
            fixed (global::Windows.Win32.System.Com.BIND_OPTS* local_pbindopts = &pbindopts)
            {
                @this.GetBindOptions(local_pbindopts);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IDataObject_Extensions
    {
        internal static void GetData(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatetcIn, out global::Windows.Win32.System.Com.STGMEDIUM pmedium)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetcIn = &pformatetcIn)
            {
                @this.GetData(local_pformatetcIn, out pmedium);
            }
        }
        internal static void GetDataHere(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatetc, ref global::Windows.Win32.System.Com.STGMEDIUM pmedium)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetc = &pformatetc)
            {
                @this.GetDataHere(local_pformatetc, ref pmedium);
            }
        }
        internal static global::Windows.Win32.Foundation.HRESULT QueryGetData(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatetc)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetc = &pformatetc)
            {
                return @this.QueryGetData(local_pformatetc);
            }
        }
        internal static global::Windows.Win32.Foundation.HRESULT GetCanonicalFormatEtc(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatectIn, out global::Windows.Win32.System.Com.FORMATETC pformatetcOut)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetcOut = &pformatetcOut)
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatectIn = &pformatectIn)
            {
                return @this.GetCanonicalFormatEtc(local_pformatectIn, local_pformatetcOut);
            }
        }
        internal static void SetData(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatetc, in global::Windows.Win32.System.Com.STGMEDIUM pmedium, Windows.Win32.Foundation.BOOL fRelease)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetc = &pformatetc)
            {
                @this.SetData(local_pformatetc, in pmedium, fRelease);
            }
        }
        internal static void DAdvise(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatetc, uint advf, Windows.Win32.System.Com.IAdviseSink pAdvSink, out uint pdwConnection)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetc = &pformatetc)
            {
                @this.DAdvise(local_pformatetc, advf, pAdvSink, out pdwConnection);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IEnumFORMATETC_Extensions
    {
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static global::Windows.Win32.Foundation.HRESULT Next(this Windows.Win32.System.Com.IEnumFORMATETC @this, global::System.Span<global::Windows.Win32.System.Com.FORMATETC> rgelt, uint* pceltFetched)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_rgelt = &rgelt.GetPinnableReference())
            {
                return @this.Next((uint)rgelt.Length, local_rgelt, pceltFetched);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IEnumMoniker_Extensions
    {
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static global::Windows.Win32.Foundation.HRESULT Next(this Windows.Win32.System.Com.IEnumMoniker @this, Windows.Win32.System.Com.IMoniker[] rgelt, uint* pceltFetched)
        {
            return @this.Next((uint)(rgelt?.Length ?? 0), rgelt, pceltFetched);
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IEnumSTATDATA_Extensions
    {
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static void Next(this Windows.Win32.System.Com.IEnumSTATDATA @this, Windows.Win32.System.Com.STATDATA[] rgelt, uint* pceltFetched)
        {
            @this.Next((uint)(rgelt?.Length ?? 0), rgelt, pceltFetched);
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IEnumString_Extensions
    {
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static global::Windows.Win32.Foundation.HRESULT Next(this Windows.Win32.System.Com.IEnumString @this, global::System.Span<global::Windows.Win32.Foundation.PWSTR> rgelt, uint* pceltFetched)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_rgelt = &rgelt.GetPinnableReference())
            {
                return @this.Next((uint)rgelt.Length, local_rgelt, pceltFetched);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IMoniker_Extensions
    {
        internal static void GetClassID(this Windows.Win32.System.Com.IMoniker @this, out global::System.Guid pClassID)
        {
            fixed (global::System.Guid* local_pClassID = &pClassID)
            {
                @this.GetClassID(local_pClassID);
            }
        }
        internal static void BindToObject(this Windows.Win32.System.Com.IMoniker @this, Windows.Win32.System.Com.IBindCtx pbc, Windows.Win32.System.Com.IMoniker pmkToLeft, in global::System.Guid riidResult, out object ppvResult)
        {
            fixed (global::System.Guid* local_riidResult = &riidResult)
            {
                @this.BindToObject(pbc, pmkToLeft, local_riidResult, out ppvResult);
            }
        }
        internal static void BindToStorage(this Windows.Win32.System.Com.IMoniker @this, Windows.Win32.System.Com.IBindCtx pbc, Windows.Win32.System.Com.IMoniker pmkToLeft, in global::System.Guid riid, out object ppvObj)
        {
            fixed (global::System.Guid* local_riid = &riid)
            {
                @this.BindToStorage(pbc, pmkToLeft, local_riid, out ppvObj);
            }
        }
        internal static void GetTimeOfLastChange(this Windows.Win32.System.Com.IMoniker @this, Windows.Win32.System.Com.IBindCtx pbc, Windows.Win32.System.Com.IMoniker pmkToLeft, out global::System.Runtime.InteropServices.ComTypes.FILETIME pFileTime)
        {
            fixed (global::System.Runtime.InteropServices.ComTypes.FILETIME* local_pFileTime = &pFileTime)
            {
                @this.GetTimeOfLastChange(pbc, pmkToLeft, local_pFileTime);
            }
        }
        internal static void GetDisplayName(this Windows.Win32.System.Com.IMoniker @this, Windows.Win32.System.Com.IBindCtx pbc, Windows.Win32.System.Com.IMoniker pmkToLeft, out global::Windows.Win32.Foundation.PWSTR ppszDisplayName)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_ppszDisplayName = &ppszDisplayName)
            {
                @this.GetDisplayName(pbc, pmkToLeft, local_ppszDisplayName);
            }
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
    internal static unsafe class System_Com_IPersistStream_Extensions
    {
        internal static void GetClassID(this Windows.Win32.System.Com.IPersistStream @this, out global::System.Guid pClassID)
        {
            fixed (global::System.Guid* local_pClassID = &pClassID)
            {
                @this.GetClassID(local_pClassID);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IPersist_Extensions
    {
        internal static void GetClassID(this Windows.Win32.System.Com.IPersist @this, out global::System.Guid pClassID)
        {
            fixed (global::System.Guid* local_pClassID = &pClassID)
            {
                @this.GetClassID(local_pClassID);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IRunningObjectTable_Extensions
    {
        internal static void NoteChangeTime(this Windows.Win32.System.Com.IRunningObjectTable @this, uint dwRegister, in global::System.Runtime.InteropServices.ComTypes.FILETIME pfiletime)
        {
            fixed (global::System.Runtime.InteropServices.ComTypes.FILETIME* local_pfiletime = &pfiletime)
            {
                @this.NoteChangeTime(dwRegister, local_pfiletime);
            }
        }
        internal static void GetTimeOfLastChange(this Windows.Win32.System.Com.IRunningObjectTable @this, Windows.Win32.System.Com.IMoniker pmkObjectName, out global::System.Runtime.InteropServices.ComTypes.FILETIME pfiletime)
        {
            fixed (global::System.Runtime.InteropServices.ComTypes.FILETIME* local_pfiletime = &pfiletime)
            {
                @this.GetTimeOfLastChange(pmkObjectName, local_pfiletime);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IStream_Extensions
    {
        internal static void Stat(this Windows.Win32.System.Com.IStream @this, out global::Windows.Win32.System.Com.STATSTG pstatstg, Windows.Win32.System.Com.STATFLAG grfStatFlag)
        {
            fixed (global::Windows.Win32.System.Com.STATSTG* local_pstatstg = &pstatstg)
            {
                @this.Stat(local_pstatstg, grfStatFlag);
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
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class UI_Shell_IShellItem_Extensions
    {
        internal static void BindToHandler(this Windows.Win32.UI.Shell.IShellItem @this, Windows.Win32.System.Com.IBindCtx pbc, in global::System.Guid bhid, in global::System.Guid riid, out object ppv)
        {
            fixed (global::System.Guid* local_riid = &riid)
            fixed (global::System.Guid* local_bhid = &bhid)
            {
                @this.BindToHandler(pbc, local_bhid, local_riid, out ppv);
            }
        }
        internal static void GetDisplayName(this Windows.Win32.UI.Shell.IShellItem @this, global::Windows.Win32.UI.Shell.SIGDN sigdnName, out global::Windows.Win32.Foundation.PWSTR ppszName)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_ppszName = &ppszName)
            {
                @this.GetDisplayName(sigdnName, local_ppszName);
            }
        }
        internal static void GetAttributes(this Windows.Win32.UI.Shell.IShellItem @this, global::Windows.Win32.System.SystemServices.SFGAO_FLAGS sfgaoMask, out global::Windows.Win32.System.SystemServices.SFGAO_FLAGS psfgaoAttribs)
        {
            fixed (global::Windows.Win32.System.SystemServices.SFGAO_FLAGS* local_psfgaoAttribs = &psfgaoAttribs)
            {
                @this.GetAttributes(sfgaoMask, local_psfgaoAttribs);
            }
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
    internal static unsafe class UI_Shell_PropertiesSystem_IPropertyStore_Extensions
    {
        internal static void GetAt(this Windows.Win32.UI.Shell.PropertiesSystem.IPropertyStore @this, uint iProp, out global::Windows.Win32.Foundation.PROPERTYKEY pkey)
        {
            fixed (global::Windows.Win32.Foundation.PROPERTYKEY* local_pkey = &pkey)
            {
                @this.GetAt(iProp, local_pkey);
            }
        }
        internal static void GetValue(this Windows.Win32.UI.Shell.PropertiesSystem.IPropertyStore @this, in global::Windows.Win32.Foundation.PROPERTYKEY key, out global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT pv)
        {
            fixed (global::Windows.Win32.Foundation.PROPERTYKEY* local_key = &key)
            {
                @this.GetValue(local_key, out pv);
            }
        }
        internal static void SetValue(this Windows.Win32.UI.Shell.PropertiesSystem.IPropertyStore @this, in global::Windows.Win32.Foundation.PROPERTYKEY key, in global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT propvar)
        {
            fixed (global::Windows.Win32.Foundation.PROPERTYKEY* local_key = &key)
            {
                @this.SetValue(local_key, in propvar);
            }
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
