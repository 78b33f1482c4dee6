/*
 * Represents a termination result as an optional integer code plus a graceful flag. Its converter
 * encodes the optional code first and the boolean second.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks.Sources;
namespace uniffi.xray_backend_coordinator {
/**
 * Typealiases for FFI types that differ when External bindgen
 * used for third-party crates
 */
using NativePointer = System.IntPtr;
using NativeLong = System.Int64;
using NativeInt = System.Int32;

/// <summary>
/// code is nullable, so a result without any code can be represented. graceful is stored separately
/// and does not depend on whether code is present.
/// </summary>
record TerminationOutcome(
    int? code, bool graceful) {
}

internal class FfiConverterTypeTerminationOutcome : FfiConverterRustBuffer<TerminationOutcome> {
    public static FfiConverterTypeTerminationOutcome INSTANCE = new FfiConverterTypeTerminationOutcome();

    public override TerminationOutcome Read(BigEndianStream stream) {
        // The optional code is decoded before the boolean, in the same order Write emits them.
        return new TerminationOutcome(
            code: FfiConverterOptionalInt32.INSTANCE.Read(stream),
            graceful: FfiConverterBoolean.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(TerminationOutcome value) {
        // The size varies with whether code holds a value, so it is computed from the optional
        // converter rather than fixed.
        return
            FfiConverterOptionalInt32.INSTANCE.AllocationSize(value.code) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.graceful);
    }

    public override void Write(TerminationOutcome value, BigEndianStream stream) {
            // Keeping the optional code ahead of the flag is required because Read takes the
            // fields in exactly this order.
            FfiConverterOptionalInt32.INSTANCE.Write(value.code, stream);
            FfiConverterBoolean.INSTANCE.Write(value.graceful, stream);
    }
}
}
