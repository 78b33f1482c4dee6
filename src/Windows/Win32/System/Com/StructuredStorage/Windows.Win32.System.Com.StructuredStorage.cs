/*
 * Gives fixed memory layouts to a tagged property value and to the counted vectors it can hold, so
 * managed code can read and write these values in place when passing them to and from native code.
 * Each CA* struct pairs a uint element count with a pointer to the first element. The PROPVARIANT
 * union puts every possible payload at the same offset, after a type tag. Code that fills one of
 * these must set vt to match the member it writes. Code that reads one must check vt before
 * choosing a member, because nothing here enforces that pairing.
 */
namespace Windows.Win32.System.Com.StructuredStorage
{
    /// <summary>
    /// cbSize is the length in bytes of the buffer at pData, and a reader copies exactly that many
    /// bytes. With cbSize zero there are no bytes to read at pData.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct BSTRBLOB
    {
        internal uint cbSize;

        internal unsafe byte* pData;
    }

    /// <summary>
    /// Counted vector: cElems is a number of VARIANT_BOOL elements, not bytes, starting at pElems.
    /// Element i is pElems[i] for 0 &lt;= i &lt; cElems, and with cElems zero no element may be
    /// read.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CABOOL
    {
        internal uint cElems;

        internal unsafe global::Windows.Win32.Foundation.VARIANT_BOOL* pElems;
    }

    /// <summary>
    /// Same count-plus-pointer shape as CABOOL, here over BSTR handles. The count bounds the
    /// handles, not the characters inside them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CABSTR
    {
        internal uint cElems;

        internal unsafe global::Windows.Win32.Foundation.BSTR* pElems;
    }

    /// <summary>
    /// Each element is a BSTRBLOB with its own byte count. The total data is the sum of the element
    /// cbSize values, not cElems times a fixed size.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CABSTRBLOB
    {
        internal uint cElems;

        internal unsafe global::Windows.Win32.System.Com.StructuredStorage.BSTRBLOB* pElems;
    }

    /// <summary>
    /// pElems is a PSTR rather than a pointer to one, so it addresses cElems single-byte characters
    /// directly. The count, not a terminator, bounds how far to read.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAC
    {
        internal uint cElems;

        internal global::Windows.Win32.Foundation.PSTR pElems;
    }

    /// <summary>
    /// Each element is a whole CLIPDATA with its own size and format, so the elements' data buffers
    /// may differ in length.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CACLIPDATA
    {
        internal uint cElems;

        internal unsafe global::Windows.Win32.System.Com.StructuredStorage.CLIPDATA* pElems;
    }

    /// <summary>
    /// Elements are 16-byte Guid values, so cElems 2 covers 32 bytes at pElems.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CACLSID
    {
        internal uint cElems;

        internal unsafe global::System.Guid* pElems;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CACY
    {
        internal uint cElems;

        internal unsafe global::Windows.Win32.System.Com.StructuredStorage.CY* pElems;
    }

    /// <summary>
    /// Same layout as CADBL: both hold double elements. Only the vt tag of the enclosing value says
    /// whether they are dates or plain doubles.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CADATE
    {
        internal uint cElems;

        internal unsafe double* pElems;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CADBL
    {
        internal uint cElems;

        internal unsafe double* pElems;
    }

    /// <summary>
    /// Elements are FILETIME values stored inline in the array, not pointers to them.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAFILETIME
    {
        internal uint cElems;

        internal unsafe global::System.Runtime.InteropServices.ComTypes.FILETIME* pElems;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAFLT
    {
        internal uint cElems;

        internal unsafe float* pElems;
    }

    /// <summary>
    /// Elements are 8-byte signed integers; for example, cElems 3 covers 24 bytes at pElems.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAH
    {
        internal uint cElems;

        internal unsafe long* pElems;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAI
    {
        internal uint cElems;

        internal unsafe short* pElems;
    }

    /// <summary>
    /// Same layout as CASCODE, since both hold int elements. The vt tag alone tells an array of
    /// status codes from an array of integers.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAL
    {
        internal uint cElems;

        internal unsafe int* pElems;
    }

    /// <summary>
    /// Each element is itself a pointer to a string. cElems counts pointers, and each string's
    /// length comes from its own terminator.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CALPSTR
    {
        internal uint cElems;

        internal unsafe global::Windows.Win32.Foundation.PSTR* pElems;
    }

    /// <summary>
    /// Like CALPSTR, but each element points to a UTF-16 string.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CALPWSTR
    {
        internal uint cElems;

        internal unsafe global::Windows.Win32.Foundation.PWSTR* pElems;
    }

    /// <summary>
    /// Elements are full tagged values, each carrying its own vt. One vector can therefore mix
    /// types, and an element can itself hold a vector.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAPROPVARIANT_unmanaged
    {
        internal uint cElems;

        internal unsafe global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT_unmanaged* pElems;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CASCODE
    {
        internal uint cElems;

        internal unsafe int* pElems;
    }

    /// <summary>
    /// Elements are single bytes, so cElems here equals the byte count at pElems.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAUB
    {
        internal uint cElems;

        internal unsafe byte* pElems;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAUH
    {
        internal uint cElems;

        internal unsafe ulong* pElems;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAUI
    {
        internal uint cElems;

        internal unsafe ushort* pElems;
    }

    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CAUL
    {
        internal uint cElems;

        internal unsafe uint* pElems;
    }

    /// <summary>
    /// cbSize counts the 4-byte ulClipFmt as well as the data, so pClipData holds cbSize - 4 bytes.
    /// For example, cbSize 20 means 16 bytes of clipboard data.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct CLIPDATA
    {
        internal uint cbSize;

        internal int ulClipFmt;

        internal unsafe byte* pClipData;
    }

    /// <summary>
    /// Tagged value: Anonymous holds a header with the vt tag, and a payload union in which only
    /// the member that vt names holds a meaningful value.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct PROPVARIANT
    {
        internal global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT._Anonymous_e__Union Anonymous;

        /// <summary>
        /// Both members sit at offset 0, so the DECIMAL overlays the whole header, including vt.
        /// Assigning decVal overwrites vt, so vt must be set after decVal, not before.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit)]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
        internal struct _Anonymous_e__Union
        {
            [global::System.Runtime.InteropServices.FieldOffset(0)]
            internal global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT._Anonymous_e__Union._Anonymous_e__Struct_unmanaged Anonymous;

            [global::System.Runtime.InteropServices.FieldOffset(0)]
            internal global::Windows.Win32.Foundation.DECIMAL decVal;

            /// <summary>
            /// Header followed by the payload. The three reserved fields keep the payload union at
            /// the offset native code expects. Removing or reordering them would shift every member
            /// below.
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
            internal struct _Anonymous_e__Struct_unmanaged
            {
                /// <summary>
                /// Selects the live payload member. For example, with the 32-bit signed integer
                /// tag, read lVal; reading fltVal instead reinterprets the same four bytes as a
                /// float.
                /// </summary>
                internal global::Windows.Win32.System.Variant.VARENUM vt;

                internal ushort wReserved1;

                internal ushort wReserved2;

                internal ushort wReserved3;

                internal global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT._Anonymous_e__Union._Anonymous_e__Struct_unmanaged._Anonymous_e__Union_unmanaged Anonymous;

                /// <summary>
                /// Every member starts at offset 0, so the union is as large as its largest member.
                /// Many members are pointers or count-plus-pointer pairs, so that size differs
                /// between 32- and 64-bit processes.
                /// </summary>
                [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit)]
                [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
                internal struct _Anonymous_e__Union_unmanaged
                {
                    /// <summary>
                    /// The small members share the union's low bytes. Writing bVal leaves the other
                    /// bytes as they were, so a later read of lVal can see stale upper bytes from
                    /// an earlier value.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.Foundation.CHAR cVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal byte bVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal short iVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal ushort uiVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal int lVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal uint ulVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal int intVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal uint uintVal;

                    /// <summary>
                    /// hVal and uhVal cover the same 8 bytes as dblVal, cyVal, date and filetime.
                    /// Which reading is right depends only on vt.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal long hVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal ulong uhVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal float fltVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal double dblVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.Foundation.VARIANT_BOOL boolVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.Foundation.VARIANT_BOOL __OBSOLETE__VARIANT_BOOL;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal int scode;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CY cyVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal double date;

                    /// <summary>
                    /// FILETIME stores its low 32-bit half first. On little-endian Windows, uhVal
                    /// therefore reads the same value as one 64-bit number.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::System.Runtime.InteropServices.ComTypes.FILETIME filetime;

                    /// <summary>
                    /// puuid and pclipdata hold only an address; the Guid or clipboard data lives
                    /// elsewhere. filetime, by contrast, is stored inline.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::System.Guid* puuid;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.StructuredStorage.CLIPDATA* pclipdata;

                    /// <summary>
                    /// Only the BSTR handle is stored here; the string's characters live in memory
                    /// it refers to.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.Foundation.BSTR bstrVal;

                    /// <summary>
                    /// bstrblobVal and blob are count-plus-pointer pairs. Their count lands in the
                    /// same bytes that lVal and ulVal read.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.BSTRBLOB bstrblobVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.BLOB blob;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.Foundation.PSTR pszVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.Foundation.PWSTR pwszVal;

                    /// <summary>
                    /// Interface members are raw pointers. Copying the struct copies only the
                    /// address and changes no reference count, so two copies then refer to one
                    /// object.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.IUnknown* punkVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.IDispatch_unmanaged* pdispVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.IStream_unmanaged* pStream;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.IStorage_unmanaged* pStorage;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.StructuredStorage.VERSIONEDSTREAM_unmanaged* pVersionedStream;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.SAFEARRAY* parray;

                    /// <summary>
                    /// Each CA* member is a count-plus-pointer pair, so its cElems lies where ulVal
                    /// does. For example, reading ulVal of a value tagged as a byte vector yields
                    /// that vector's element count.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAC cac;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAUB caub;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAI cai;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAUI caui;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAL cal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAUL caul;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAH cah;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAUH cauh;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAFLT caflt;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CADBL cadbl;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CABOOL cabool;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CASCODE cascode;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CACY cacy;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CADATE cadate;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAFILETIME cafiletime;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CACLSID cauuid;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CACLIPDATA caclipdata;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CABSTR cabstr;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CABSTRBLOB cabstrblob;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CALPSTR calpstr;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CALPWSTR calpwstr;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.System.Com.StructuredStorage.CAPROPVARIANT_unmanaged capropvar;

                    /// <summary>
                    /// From here on, each member is a by-reference form: a pointer to one value of
                    /// the named type held elsewhere. For example, pdblVal points at a double
                    /// rather than holding its 8 bytes.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal global::Windows.Win32.Foundation.PSTR pcVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe byte* pbVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe short* piVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe ushort* puiVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe int* plVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe uint* pulVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe int* pintVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe uint* puintVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe float* pfltVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe double* pdblVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.Foundation.VARIANT_BOOL* pboolVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.Foundation.DECIMAL* pdecVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe int* pscode;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.StructuredStorage.CY* pcyVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe double* pdate;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.Foundation.BSTR* pbstrVal;

                    /// <summary>
                    /// Double pointers point at a slot that itself holds an interface or array
                    /// pointer. Writing through them replaces what that slot refers to.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.IUnknown** ppunkVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.IDispatch_unmanaged** ppdispVal;

                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.SAFEARRAY** pparray;

                    /// <summary>
                    /// Points to another tagged value, whose own vt describes what it holds.
                    /// </summary>
                    [global::System.Runtime.InteropServices.FieldOffset(0)]
                    internal unsafe global::Windows.Win32.System.Com.StructuredStorage.PROPVARIANT_unmanaged* pvarVal;
                }
            }
        }
    }
}
