/*
 * Declares unmanaged structs and byte-backed enums that mirror native C types for calls across a
 * native boundary. Strings travel as UTF-16 pointer and length pairs, and arrays as pointer and
 * count pairs, with NativeTypeName recording the native C type of each field. FfiAppWindowRequest
 * points at an FfiPwaInfo, and NativeContext wraps a pointer to NativeModules.
 */
using System;
using System.Runtime.CompilerServices;
using static CsBindgen.NativeMethods;

#pragma warning disable CS0105
using CsBindgen;
using System.Diagnostics.CodeAnalysis;
#pragma warning restore CS0105

#pragma warning disable 0169

namespace CsBindgen
{
    internal unsafe struct FfiAppWindowRequest
    {
        [NativeTypeName("uint16_t *")]
        public ushort* display_name_ptr;

        public nuint display_name_len;

        [NativeTypeName("uint16_t *")]
        public ushort* executable_path_ptr;

        public nuint executable_path_len;

        [NativeTypeName("uint32_t *")]
        public uint* process_ids_ptr;

        public nuint process_ids_count;

        public FfiPwaInfo* pwa_info_ptr;

        [NativeTypeName("uint32_t")]
        public uint brireno_pid;
    }
}

namespace CsBindgen
{
    internal unsafe struct FfiPwaInfo
    {
        [NativeTypeName("uint16_t *")]
        public ushort* app_id_ptr;

        public nuint app_id_len;

        /// <summary>
        /// host is a raw byte rather than an enum, so any value from 0 to 255 can arrive here.
        /// </summary>
        [NativeTypeName("uint8_t")]
        public byte host;
    }
}

namespace CsBindgen
{
    /// <summary>
    /// Lower numbers mean higher severity: Error is 0 and Trace is 4.
    /// </summary>
    internal enum FfiSeverity : byte
    {
        Error = 0,

        Warn = 1,

        Info = 2,

        Debug = 3,

        Trace = 4,
    }
}

namespace CsBindgen
{
    internal unsafe struct FrontmostApplicationInfo
    {
        [NativeTypeName("uint16_t *")]
        public ushort* name_ptr;

        public nuint name_len;

        [NativeTypeName("uint16_t *")]
        public ushort* path_ptr;

        public nuint path_len;
    }
}

namespace CsBindgen
{
    /// <summary>
    /// Each value is a single bit, so modifiers combine with OR into one byte, and all eight bits
    /// are used; for example, LeftCtrl combined with RightShift is 1 + 32 = 33.
    /// </summary>
    internal enum Modifier : byte
    {
        LeftCtrl = 1 << 0,

        RightCtrl = 1 << 1,

        LeftAlt = 1 << 2,

        RightAlt = 1 << 3,

        LeftShift = 1 << 4,

        RightShift = 1 << 5,

        LeftWin = 1 << 6,

        RightWin = 1 << 7,
    }
}

namespace CsBindgen
{
    internal unsafe struct NativeContext
    {
        [NativeTypeName("const struct NativeModules *")]
        public NativeModules* Item1;
    }
}
