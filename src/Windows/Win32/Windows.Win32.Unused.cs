/*
 * Turns COM interface methods that take raw pointers into calls that take in, ref and out
 * arguments, spans or arrays, using static extension methods grouped one class per interface. Most
 * wrappers pin a struct argument with fixed, pass its address to the interface method with the
 * other arguments unchanged, and return what that method returns. The enumerator wrappers instead
 * derive the element count from the buffer they are given. No wrapper holds state, so the calls
 * can be made in any order. Warning 1591, about missing XML documentation on visible members, is
 * off between this line and the matching restore at the end.
 */
#pragma warning disable 1591

// Extension classes from Windows.Win32.cs for COM interfaces the code never uses (IAdviseSink, IBindCtx, IDataObject,
// IEnumFORMATETC, IEnumMoniker, IEnumSTATDATA, IEnumString, IMoniker, IPersistStream, IPersist, IRunningObjectTable,
// IStream, IShellItem, IPropertyStore), moved here unchanged. The build leaves this file out (see src/Brireno.csproj):
// compiling them would need those interfaces and about 45 further types nothing calls.
namespace Windows.Win32
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IAdviseSink_Extensions
    {
        /// <summary>
        /// Only the format descriptor is pinned here; the medium goes to the interface as an in
        /// argument.
        /// </summary>
        internal static void OnDataChange(this Windows.Win32.System.Com.IAdviseSink @this, in global::Windows.Win32.System.Com.FORMATETC pFormatetc, in global::Windows.Win32.System.Com.STGMEDIUM pStgmed)
        {
            // An in, ref or out parameter may refer to a field or array element on the managed
            // heap, which the collector can move, so fixed is needed to take its address. The
            // address is valid only inside the block, so the interface must not keep it after the
            // call returns.
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pFormatetc = &pFormatetc)
            {
                @this.OnDataChange(local_pFormatetc, in pStgmed);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IBindCtx_Extensions
    {
        /// <summary>
        /// The caller's BIND_OPTS is passed by address, not copied, so the interface reads the
        /// caller's own variable.
        /// </summary>
        internal static void SetBindOptions(this Windows.Win32.System.Com.IBindCtx @this, in global::Windows.Win32.System.Com.BIND_OPTS pbindopts)
        {
            fixed (global::Windows.Win32.System.Com.BIND_OPTS* local_pbindopts = &pbindopts)
            {
                @this.SetBindOptions(local_pbindopts);
            }
        }
        /// <summary>
        /// The parameter is ref, not out, so the caller's struct is passed in as it stands, and
        /// anything the interface writes through the pointer lands directly in the caller's
        /// variable.
        /// </summary>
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
        /// <summary>
        /// Only the request descriptor is pinned; pmedium is forwarded as out, so the interface
        /// fills the caller's variable directly.
        /// </summary>
        internal static void GetData(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatetcIn, out global::Windows.Win32.System.Com.STGMEDIUM pmedium)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetcIn = &pformatetcIn)
            {
                @this.GetData(local_pformatetcIn, out pmedium);
            }
        }
        /// <summary>
        /// pmedium is ref here, so the STGMEDIUM the caller supplies goes in as it is and is
        /// updated in place.
        /// </summary>
        internal static void GetDataHere(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatetc, ref global::Windows.Win32.System.Com.STGMEDIUM pmedium)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetc = &pformatetc)
            {
                @this.GetDataHere(local_pformatetc, ref pmedium);
            }
        }
        /// <summary>
        /// The HRESULT comes back unchanged, and the caller has to check it.
        /// </summary>
        internal static global::Windows.Win32.Foundation.HRESULT QueryGetData(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatetc)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetc = &pformatetc)
            {
                return @this.QueryGetData(local_pformatetc);
            }
        }
        /// <summary>
        /// Both descriptors are pinned by nested fixed statements, and both stay pinned until the
        /// call returns. If the interface fails without writing through the output pointer, the
        /// caller's pformatetcOut keeps its earlier contents, so check the returned HRESULT before
        /// reading it.
        /// </summary>
        internal static global::Windows.Win32.Foundation.HRESULT GetCanonicalFormatEtc(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatectIn, out global::Windows.Win32.System.Com.FORMATETC pformatetcOut)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetcOut = &pformatetcOut)
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatectIn = &pformatectIn)
            {
                return @this.GetCanonicalFormatEtc(local_pformatectIn, local_pformatetcOut);
            }
        }
        /// <summary>
        /// fRelease is forwarded untouched; the wrapper itself releases nothing.
        /// </summary>
        internal static void SetData(this Windows.Win32.System.Com.IDataObject @this, in global::Windows.Win32.System.Com.FORMATETC pformatetc, in global::Windows.Win32.System.Com.STGMEDIUM pmedium, Windows.Win32.Foundation.BOOL fRelease)
        {
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_pformatetc = &pformatetc)
            {
                @this.SetData(local_pformatetc, in pmedium, fRelease);
            }
        }
        /// <summary>
        /// The connection token is written straight into the caller's pdwConnection.
        /// </summary>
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
        /// <summary>
        /// Priority 1 makes the compiler prefer this span overload over an equally applicable
        /// overload that has lower priority.
        /// </summary>
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static global::Windows.Win32.Foundation.HRESULT Next(this Windows.Win32.System.Com.IEnumFORMATETC @this, global::System.Span<global::Windows.Win32.System.Com.FORMATETC> rgelt, uint* pceltFetched)
        {
            // For an empty span, GetPinnableReference returns a null reference, so the interface
            // gets a null buffer together with a count of 0. A span of 4 FORMATETC gives the
            // address of element 0 and a count of 4.
            fixed (global::Windows.Win32.System.Com.FORMATETC* local_rgelt = &rgelt.GetPinnableReference())
            {
                // The requested element count is always the span's length, so the buffer is
                // exactly as large as the request.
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
            // A null array is sent as count 0, so no elements are requested. An array of 3
            // monikers asks for 3.
            return @this.Next((uint)(rgelt?.Length ?? 0), rgelt, pceltFetched);
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IEnumSTATDATA_Extensions
    {
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static void Next(this Windows.Win32.System.Com.IEnumSTATDATA @this, Windows.Win32.System.Com.STATDATA[] rgelt, uint* pceltFetched)
        {
            // This wrapper returns nothing, so the caller can learn how many STATDATA entries
            // arrived only through pceltFetched, and only when it passes a non-null pointer there.
            @this.Next((uint)(rgelt?.Length ?? 0), rgelt, pceltFetched);
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IEnumString_Extensions
    {
        [global::System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
        internal static global::Windows.Win32.Foundation.HRESULT Next(this Windows.Win32.System.Com.IEnumString @this, global::System.Span<global::Windows.Win32.Foundation.PWSTR> rgelt, uint* pceltFetched)
        {
            // Only the PWSTR slots are pinned; the text they end up pointing to is not managed by
            // this wrapper.
            fixed (global::Windows.Win32.Foundation.PWSTR* local_rgelt = &rgelt.GetPinnableReference())
            {
                return @this.Next((uint)rgelt.Length, local_rgelt, pceltFetched);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IMoniker_Extensions
    {
        /// <summary>
        /// The Guid is written straight into the caller's out variable through the pinned address.
        /// </summary>
        internal static void GetClassID(this Windows.Win32.System.Com.IMoniker @this, out global::System.Guid pClassID)
        {
            fixed (global::System.Guid* local_pClassID = &pClassID)
            {
                @this.GetClassID(local_pClassID);
            }
        }
        /// <summary>
        /// Only the interface identifier is pinned; the resulting object comes back through the out
        /// parameter the interface itself takes.
        /// </summary>
        internal static void BindToObject(this Windows.Win32.System.Com.IMoniker @this, Windows.Win32.System.Com.IBindCtx pbc, Windows.Win32.System.Com.IMoniker pmkToLeft, in global::System.Guid riidResult, out object ppvResult)
        {
            fixed (global::System.Guid* local_riidResult = &riidResult)
            {
                @this.BindToObject(pbc, pmkToLeft, local_riidResult, out ppvResult);
            }
        }
        /// <summary>
        /// Same pattern as BindToObject: riid is pinned for the call and ppvObj is forwarded as
        /// out.
        /// </summary>
        internal static void BindToStorage(this Windows.Win32.System.Com.IMoniker @this, Windows.Win32.System.Com.IBindCtx pbc, Windows.Win32.System.Com.IMoniker pmkToLeft, in global::System.Guid riid, out object ppvObj)
        {
            fixed (global::System.Guid* local_riid = &riid)
            {
                @this.BindToStorage(pbc, pmkToLeft, local_riid, out ppvObj);
            }
        }
        /// <summary>
        /// The FILETIME type here is the one from System.Runtime.InteropServices.ComTypes, and it
        /// is filled in place in the caller's variable.
        /// </summary>
        internal static void GetTimeOfLastChange(this Windows.Win32.System.Com.IMoniker @this, Windows.Win32.System.Com.IBindCtx pbc, Windows.Win32.System.Com.IMoniker pmkToLeft, out global::System.Runtime.InteropServices.ComTypes.FILETIME pFileTime)
        {
            fixed (global::System.Runtime.InteropServices.ComTypes.FILETIME* local_pFileTime = &pFileTime)
            {
                @this.GetTimeOfLastChange(pbc, pmkToLeft, local_pFileTime);
            }
        }
        /// <summary>
        /// Only the PWSTR variable receiving the name is pinned. The characters it then points to
        /// are not freed or copied here.
        /// </summary>
        internal static void GetDisplayName(this Windows.Win32.System.Com.IMoniker @this, Windows.Win32.System.Com.IBindCtx pbc, Windows.Win32.System.Com.IMoniker pmkToLeft, out global::Windows.Win32.Foundation.PWSTR ppszDisplayName)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_ppszDisplayName = &ppszDisplayName)
            {
                @this.GetDisplayName(pbc, pmkToLeft, local_ppszDisplayName);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class System_Com_IPersistStream_Extensions
    {
        /// <summary>
        /// Same as the IPersist wrapper: the class identifier is written into the caller's Guid.
        /// </summary>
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
        /// <summary>
        /// The caller's FILETIME is passed by address together with the registration value, which
        /// is forwarded unchanged.
        /// </summary>
        internal static void NoteChangeTime(this Windows.Win32.System.Com.IRunningObjectTable @this, uint dwRegister, in global::System.Runtime.InteropServices.ComTypes.FILETIME pfiletime)
        {
            fixed (global::System.Runtime.InteropServices.ComTypes.FILETIME* local_pfiletime = &pfiletime)
            {
                @this.NoteChangeTime(dwRegister, local_pfiletime);
            }
        }
        /// <summary>
        /// The timestamp is written directly into the caller's pfiletime.
        /// </summary>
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
        /// <summary>
        /// grfStatFlag is forwarded unchanged; the STATSTG result fills the caller's variable.
        /// </summary>
        internal static void Stat(this Windows.Win32.System.Com.IStream @this, out global::Windows.Win32.System.Com.STATSTG pstatstg, Windows.Win32.System.Com.STATFLAG grfStatFlag)
        {
            fixed (global::Windows.Win32.System.Com.STATSTG* local_pstatstg = &pstatstg)
            {
                @this.Stat(local_pstatstg, grfStatFlag);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class UI_Shell_IShellItem_Extensions
    {
        /// <summary>
        /// The fixed statements pin riid first and then bhid, but the call passes bhid before riid.
        /// The order of the fixed statements does not matter, while the argument order follows the
        /// interface method.
        /// </summary>
        internal static void BindToHandler(this Windows.Win32.UI.Shell.IShellItem @this, Windows.Win32.System.Com.IBindCtx pbc, in global::System.Guid bhid, in global::System.Guid riid, out object ppv)
        {
            fixed (global::System.Guid* local_riid = &riid)
            fixed (global::System.Guid* local_bhid = &bhid)
            {
                @this.BindToHandler(pbc, local_bhid, local_riid, out ppv);
            }
        }
        /// <summary>
        /// Only the slot receiving the name pointer is pinned; what that pointer refers to is left
        /// for the caller to handle.
        /// </summary>
        internal static void GetDisplayName(this Windows.Win32.UI.Shell.IShellItem @this, global::Windows.Win32.UI.Shell.SIGDN sigdnName, out global::Windows.Win32.Foundation.PWSTR ppszName)
        {
            fixed (global::Windows.Win32.Foundation.PWSTR* local_ppszName = &ppszName)
            {
                @this.GetDisplayName(sigdnName, local_ppszName);
            }
        }
        /// <summary>
        /// sfgaoMask is forwarded by value, and the attributes are written into the caller's
        /// psfgaoAttribs.
        /// </summary>
        internal static void GetAttributes(this Windows.Win32.UI.Shell.IShellItem @this, global::Windows.Win32.System.SystemServices.SFGAO_FLAGS sfgaoMask, out global::Windows.Win32.System.SystemServices.SFGAO_FLAGS psfgaoAttribs)
        {
            fixed (global::Windows.Win32.System.SystemServices.SFGAO_FLAGS* local_psfgaoAttribs = &psfgaoAttribs)
            {
                @this.GetAttributes(sfgaoMask, local_psfgaoAttribs);
            }
        }
    }
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal static unsafe class UI_Shell_PropertiesSystem_IPropertyStore_Extensions
    {
        /// <summary>
        /// iProp is forwarded unchanged, and the PROPERTYKEY is filled in the caller's variable.
        /// </summary>
        internal static void GetAt(this Windows.Win32.UI.Shell.PropertiesSystem.IPropertyStore @this, uint iProp, out global::Windows.Win32.Foundation.PROPERTYKEY pkey)
        {
            fixed (global::Windows.Win32.Foundation.PROPERTYKEY* local_pkey = &pkey)
            {
                @this.GetAt(iProp, local_pkey);
            }
        }
        /// <summary>
        /// Only the key is pinned; pv is forwarded as out, so the interface fills the caller's
        /// PROPVARIANT directly.
        /// </summary>
        internal static void GetValue(this Windows.Win32.UI.Shell.PropertiesSystem.IPropertyStore @this, in global::Windows.Win32.Foundation.PROPERTYKEY key, out global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT pv)
        {
            fixed (global::Windows.Win32.Foundation.PROPERTYKEY* local_key = &key)
            {
                @this.GetValue(local_key, out pv);
            }
        }
        /// <summary>
        /// Both the key and the value are passed by reference: the key through the pinned pointer,
        /// the value as in, so neither is copied.
        /// </summary>
        internal static void SetValue(this Windows.Win32.UI.Shell.PropertiesSystem.IPropertyStore @this, in global::Windows.Win32.Foundation.PROPERTYKEY key, in global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT propvar)
        {
            fixed (global::Windows.Win32.Foundation.PROPERTYKEY* local_key = &key)
            {
                @this.SetValue(local_key, in propvar);
            }
        }
    }
}
#pragma warning restore 1591
