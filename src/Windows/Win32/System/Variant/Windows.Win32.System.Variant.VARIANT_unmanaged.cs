namespace Windows.Win32.System.Variant;

/// <summary>
/// Managed mirror of the COM VARIANT. The vt tag at the start selects which overlapping union
/// member holds the value, so a reader must check vt before touching any field below it.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal struct VARIANT_unmanaged
{
    /// <summary>
    /// The single field wraps the whole layout, so the struct's size and alignment come entirely
    /// from this union.
    /// </summary>
    internal VARIANT_unmanaged._Anonymous_e__Union_unmanaged Anonymous;

    /// <summary>
    /// Explicit layout puts every member at offset 0. Writing one member overwrites the bytes of
    /// all the others.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit)]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct _Anonymous_e__Union_unmanaged
    {
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        internal VARIANT_unmanaged._Anonymous_e__Union_unmanaged._Anonymous_e__Struct_unmanaged Anonymous;

        /// <summary>
        /// The DECIMAL overlays the whole header including vt, so storing a decimal value
        /// overwrites the header. vt must be set again after decVal is written, or the tag is lost.
        /// </summary>
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        internal global::Windows.Win32.Foundation.DECIMAL decVal;

        /// <summary>
        /// Header of a tagged value: vt, then three reserved ushorts, then the value union. The
        /// payload's offset depends on these four 2-byte fields staying in this order.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
        internal struct _Anonymous_e__Struct_unmanaged
        {
            /// <summary>This member can be one of the values described in the Remarks section.</summary>
            internal VARENUM vt;

            /// <summary>
            /// Reserved words keep the payload aligned after the 2-byte vt. Removing or resizing
            /// them would shift every value and break the native layout.
            /// </summary>
            internal ushort wReserved1;

            internal ushort wReserved2;

            internal ushort wReserved3;

            /// <summary>
            /// Value payload that begins right after the four 2-byte header fields.
            /// </summary>
            internal VARIANT_unmanaged._Anonymous_e__Union_unmanaged._Anonymous_e__Struct_unmanaged._Anonymous_e__Union_unmanaged Anonymous;

            [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit)]
            [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
            internal struct _Anonymous_e__Union_unmanaged
            {
                /// <summary>An 8-byte integer.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal long llVal;

                /// <summary>A 4-byte integer.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal int lVal;

                /// <summary>A single byte.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal byte bVal;

                /// <summary>A 2-byte integer.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal short iVal;

                /// <summary>A float.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal float fltVal;

                /// <summary>A double.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal double dblVal;

                /// <summary>
                /// VARIANT_BOOL is not a C# bool; true and false are fixed native values. Store it
                /// through the VARIANT_BOOL type rather than a 1 or 0 cast.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal global::Windows.Win32.Foundation.VARIANT_BOOL boolVal;

                /// <summary>
                /// Same bytes as boolVal under a second name, so writes through either field are
                /// seen by both.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal global::Windows.Win32.Foundation.VARIANT_BOOL __OBSOLETE__VARIANT_BOOL;

                /// <summary>An <c>SCODE</c>. <c>SCODE</c> s are 32-bit values (<b>int</b>) that describes the outcome of the operation. They are divided into two broad categories: success and failure.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal int scode;

                /// <summary>A currency value. Set when the <b>vt</b> member is set to VT_CY.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal global::Windows.Win32.System.Com.CY cyVal;

                /// <summary>
                /// The date is stored as a double, like dblVal, and only vt tells the two meanings
                /// apart.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal double date;

                /// <summary>A Unicode BSTR. Automation strings are length-counted. Therefore, embedded null characters are possible. Like all other pointers in a <c>VARIANT</c>, this character may point anywhere in memory; it is not obliged to point to a location on the heap.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal global::Windows.Win32.Foundation.BSTR bstrVal;

                /// <summary>A pointer to an IUnknown (Automation only). This is an automatically maintained value. (The VariantClear function releases the IUnknown. See the following note for more information.)</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.System.Com.IUnknown* punkVal;

                /// <summary>A pointer to an IDispatch (Automation only). This is an automatically maintained value. (The VariantClear function releases the IDispatch.)</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.System.Com.IDispatch_unmanaged* pdispVal;

                /// <summary>An array of values (Automation only).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.System.Com.SAFEARRAY* parray;

                /// <summary>A pointer to a byte value.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe byte* pbVal;

                /// <summary>A pointer to a 2-byte integer value.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe short* piVal;

                /// <summary>A pointer to a 4-byte integer value.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe int* plVal;

                /// <summary>A pointer to an 8-byte integer value.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe long* pllVal;

                /// <summary>A pointer to a <b>float</b>.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe float* pfltVal;

                /// <summary>A pointer to a <b>double</b>.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe double* pdblVal;

                /// <summary>
                /// From here the fields are pointers for by-reference values. The VARIANT does not
                /// own the storage they point to.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.Foundation.VARIANT_BOOL* pboolVal;

                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.Foundation.VARIANT_BOOL* __OBSOLETE__VARIANT_PBOOL;

                /// <summary>A pointer to an <c>SCODE</c>.</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe int* pscode;

                /// <summary>A pointer to a currency value (<b>VT_CY</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.System.Com.CY* pcyVal;

                /// <summary>A pointer to a date (<b>VT_DATE</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe double* pdate;

                /// <summary>A pointer to a string (<b>VT_BSTR</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.Foundation.BSTR* pbstrVal;

                /// <summary>A pointer to the address of a pointer to an IUknown interface (<b>VT_UNKNOWN</b>) (Automation only).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.System.Com.IUnknown** ppunkVal;

                /// <summary>A pointer to the address of a pointer to an IDispatch interface (<b>VT_DISPATCH</b>) (Automation only).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.System.Com.IDispatch_unmanaged** ppdispVal;

                /// <summary>A pointer to the address of a pointer to a safe-array (<b>VT_ARRAY</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.System.Com.SAFEARRAY** pparray;

                /// <summary>A pointer to a <c>VARIANT</c> (<b>VT_VARIANT</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe VARIANT_unmanaged* pvarVal;

                /// <summary>
                /// Untyped by-reference pointer. The vt tag, not this field, tells what kind of
                /// data it points to.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe void* byref;

                /// <summary>An 8-bit character (<b>VT_I1</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal global::Windows.Win32.Foundation.CHAR cVal;

                /// <summary>A unsigned 2-byte integer (<b>VT_UI2</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal ushort uiVal;

                /// <summary>A unsigned 4-byte integer (<b>VT_UI4</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal uint ulVal;

                /// <summary>A unsigned 8-byte integer (<b>VT_UI8</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal ulong ullVal;

                /// <summary>
                /// Same 4 bytes as lVal, kept as a separate name for its own vt tag.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal int intVal;

                /// <summary>
                /// Same 4 bytes as ulVal.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal uint uintVal;

                /// <summary>
                /// Points to a DECIMAL held elsewhere. Unlike decVal, it leaves the header intact.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe global::Windows.Win32.Foundation.DECIMAL* pdecVal;

                /// <summary>A pointer to an 8-bit character (<b>VT_I1</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal global::Windows.Win32.Foundation.PSTR pcVal;

                /// <summary>A pointer to an unsigned 2-byte integer (<b>VT_UI2</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe ushort* puiVal;

                /// <summary>A pointer to an unsigned 4-byte integer (<b>VT_UI4</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe uint* pulVal;

                /// <summary>A pointer to an unsigned 8-byte integer (<b>VT_UI8</b>).</summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe ulong* pullVal;

                /// <summary>
                /// By-reference form of intVal.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe int* pintVal;

                /// <summary>
                /// By-reference form of uintVal.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal unsafe uint* puintVal;

                /// <summary>
                /// Record pair: two pointers side by side, so this member spans two pointer widths
                /// within the union.
                /// </summary>
                [global::System.Runtime.InteropServices.FieldOffset(0)]
                internal VARIANT_unmanaged._Anonymous_e__Union_unmanaged._Anonymous_e__Struct_unmanaged._Anonymous_e__Union_unmanaged._Anonymous_e__Struct_unmanaged Anonymous;

                /// <summary>
                /// Holds a user-defined record: a data pointer plus the interface describing its
                /// layout.
                /// </summary>
                [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
                internal struct _Anonymous_e__Struct_unmanaged
                {
                    /// <summary>A pointer to the structure in which the user-defined type is stored.</summary>
                    internal unsafe void* pvRecord;

                    /// <summary>
                    /// Interface describing pvRecord's layout. It must be set whenever pvRecord is
                    /// set, or the record cannot be read.
                    /// </summary>
                    internal unsafe global::Windows.Win32.System.Ole.IRecordInfo_unmanaged* pRecInfo;
                }
            }
        }
    }
}
