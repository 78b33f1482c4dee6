/*
 * Declares native layouts and constants for COM storage, data transfer and type information: array
 * bounds, advise records, storage mode and commit flags, medium kinds, and the descriptors for
 * type libraries, types and variables. The structs carry no behaviour. Meaning comes from pairing
 * fields: typekind decides whether tdescAlias matters, vt in TYPEDESC picks the live union member,
 * and varkind does the same in VARDESC_unmanaged. Several enums mix zero-valued members with
 * flags, so tests for those members need masks rather than HasFlag.
 */
namespace Windows.Win32.System.Com
{
    /// <summary>
    /// One array dimension: valid indices run from lLbound to lLbound + cElements - 1. For example,
    /// lLbound 1 and cElements 3 allow 1, 2 and 3. cElements 0 allows no index, and lLbound may be
    /// negative.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct SAFEARRAYBOUND
    {
        internal uint cElements;

        internal int lLbound;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct STATDATA
    {
        internal FORMATETC formatetc;

        internal uint advf;

        internal global::Windows.Win32.System.Com.IAdviseSink pAdvSink;

        internal uint dwConnection;
    }

    /// <summary>
    /// Plain enum, not marked as flags, with STATFLAG_DEFAULT as 0.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal enum STATFLAG : int
    {
        STATFLAG_DEFAULT = 0,

        STATFLAG_NONAME = 1,

        STATFLAG_NOOPEN = 2,
    }

    /// <summary>
    /// Options combine bitwise; for example, STGC_OVERWRITE | STGC_ONLYIFCURRENT is 3. STGC_DEFAULT
    /// is 0, so HasFlag(STGC_DEFAULT) is true for every value.
    /// </summary>
    [global::System.FlagsAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal enum STGC : int
    {
        STGC_DEFAULT = 0,

        STGC_OVERWRITE = 1,

        STGC_ONLYIFCURRENT = 2,

        STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE = 4,

        STGC_CONSOLIDATE = 8,
    }

    /// <summary>
    /// STGM_DIRECT, STGM_READ and STGM_FAILIFTHERE are all 0, so HasFlag on any of them is always
    /// true. To test access, mask with 3 and compare: (mode &amp; 3) == 0 means read only.
    /// </summary>
    [global::System.FlagsAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal enum STGM : uint
    {
        STGM_DIRECT = 0u,

        STGM_TRANSACTED = 65536u,

        STGM_SIMPLE = 134217728u,

        STGM_READ = 0u,

        STGM_WRITE = 1u,

        STGM_READWRITE = 2u,

        /// <summary>
        /// The share values overlap: 48 equals 16 | 32, so a deny-read mode also passes HasFlag for
        /// STGM_SHARE_EXCLUSIVE and STGM_SHARE_DENY_WRITE. Compare the masked share bits instead,
        /// for example (mode &amp; 112) == 48.
        /// </summary>
        STGM_SHARE_DENY_NONE = 64u,

        STGM_SHARE_DENY_READ = 48u,

        STGM_SHARE_DENY_WRITE = 32u,

        STGM_SHARE_EXCLUSIVE = 16u,

        STGM_PRIORITY = 262144u,

        STGM_DELETEONRELEASE = 67108864u,

        STGM_NOSCRATCH = 1048576u,

        STGM_CREATE = 4096u,

        STGM_CONVERT = 131072u,

        STGM_FAILIFTHERE = 0u,

        STGM_NOSNAPSHOT = 2097152u,

        STGM_DIRECT_SWMR = 4194304u,
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal enum SYSKIND : int
    {
        SYS_WIN16 = 0,

        SYS_WIN32 = 1,

        SYS_MAC = 2,

        SYS_WIN64 = 3,
    }

    /// <summary>
    /// guid, lcid and the two version numbers together identify one type library. wLibFlags is kept
    /// as a raw ushort.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct TLIBATTR
    {
        internal global::System.Guid guid;

        internal uint lcid;

        internal global::Windows.Win32.System.Com.SYSKIND syskind;

        internal ushort wMajorVerNum;

        internal ushort wMinorVerNum;

        internal ushort wLibFlags;
    }

    /// <summary>
    /// Values are powers of two, but the enum is not marked as flags. A combined value such as 1 |
    /// 4 = 5 matches no member and prints as a number.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal enum TYMED : int
    {
        TYMED_HGLOBAL = 1,

        TYMED_FILE = 2,

        TYMED_ISTREAM = 4,

        TYMED_ISTORAGE = 8,

        TYMED_GDI = 16,

        TYMED_MFPICT = 32,

        TYMED_ENHMF = 64,

        TYMED_NULL = 0,
    }

    /// <summary>
    /// cFuncs, cVars and cImplTypes are ushort, so each is capped at 65535. tdescAlias describes
    /// the aliased type only when typekind is TKIND_ALIAS.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct TYPEATTR
    {
        internal global::System.Guid guid;

        internal uint lcid;

        internal uint dwReserved;

        internal int memidConstructor;

        internal int memidDestructor;

        internal global::Windows.Win32.Foundation.PWSTR lpstrSchema;

        internal uint cbSizeInstance;

        internal global::Windows.Win32.System.Com.TYPEKIND typekind;

        internal ushort cFuncs;

        internal ushort cVars;

        internal ushort cImplTypes;

        internal ushort cbSizeVft;

        internal ushort cbAlignment;

        internal ushort wTypeFlags;

        internal ushort wMajorVerNum;

        internal ushort wMinorVerNum;

        internal global::Windows.Win32.System.Com.TYPEDESC tdescAlias;

        internal global::Windows.Win32.System.Com.IDLDESC idldescType;
    }

    /// <summary>
    /// vt picks the live union member: lptdesc for a pointer or safe array element type, lpadesc
    /// for a C-style array, and hreftype for a user-defined type. Nested descriptors chain through
    /// lptdesc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct TYPEDESC
    {
        internal TYPEDESC._Anonymous_e__Union Anonymous;

        internal global::Windows.Win32.System.Variant.VARENUM vt;

        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit)]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
        internal struct _Anonymous_e__Union
        {
            [global::System.Runtime.InteropServices.FieldOffset(0)]
            internal unsafe global::Windows.Win32.System.Com.TYPEDESC* lptdesc;

            [global::System.Runtime.InteropServices.FieldOffset(0)]
            internal unsafe global::Windows.Win32.System.Ole.ARRAYDESC* lpadesc;

            [global::System.Runtime.InteropServices.FieldOffset(0)]
            internal uint hreftype;
        }
    }

    /// <summary>
    /// TKIND_MAX is 8, one past TKIND_UNION, so the check 0 &lt;= kind &lt; TKIND_MAX admits
    /// exactly the eight kinds above it.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal enum TYPEKIND : int
    {
        TKIND_ENUM = 0,

        TKIND_RECORD = 1,

        TKIND_MODULE = 2,

        TKIND_INTERFACE = 3,

        TKIND_DISPATCH = 4,

        TKIND_COCLASS = 5,

        TKIND_ALIAS = 6,

        TKIND_UNION = 7,

        TKIND_MAX = 8,
    }

    /// <summary>
    /// varkind picks the live union member: oInst gives the field's offset in an instance for
    /// per-instance variables, and lpvarValue points to the value of a constant.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct VARDESC_unmanaged
    {
        internal int memid;

        internal global::Windows.Win32.Foundation.PWSTR lpstrSchema;

        internal VARDESC_unmanaged._Anonymous_e__Union_unmanaged Anonymous;

        internal ELEMDESC_unmanaged elemdescVar;

        internal global::Windows.Win32.System.Com.VARFLAGS wVarFlags;

        internal global::Windows.Win32.System.Com.VARKIND varkind;

        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit)]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
        internal struct _Anonymous_e__Union_unmanaged
        {
            [global::System.Runtime.InteropServices.FieldOffset(0)]
            internal uint oInst;

            [global::System.Runtime.InteropServices.FieldOffset(0)]
            internal unsafe global::Windows.Win32.System.Variant.VARIANT_unmanaged* lpvarValue;
        }
    }

    /// <summary>
    /// ushort values, each a power of two but not marked as flags. Combine them with |, though a
    /// combination prints as a number.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal enum VARFLAGS : ushort
    {
        VARFLAG_FREADONLY = 1,

        VARFLAG_FSOURCE = 2,

        VARFLAG_FBINDABLE = 4,

        VARFLAG_FREQUESTEDIT = 8,

        VARFLAG_FDISPLAYBIND = 16,

        VARFLAG_FDEFAULTBIND = 32,

        VARFLAG_FHIDDEN = 64,

        VARFLAG_FRESTRICTED = 128,

        VARFLAG_FDEFAULTCOLLELEM = 256,

        VARFLAG_FUIDEFAULT = 512,

        VARFLAG_FNONBROWSABLE = 1024,

        VARFLAG_FREPLACEABLE = 2048,

        VARFLAG_FIMMEDIATEBIND = 4096,
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal enum VARKIND : int
    {
        VAR_PERINSTANCE = 0,

        VAR_STATIC = 1,

        VAR_CONST = 2,

        VAR_DISPATCH = 3,
    }
}
