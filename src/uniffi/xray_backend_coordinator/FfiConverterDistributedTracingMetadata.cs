/*
 * Holds a trace identifier and a baggage string in the DistributedTracingMetadata record. Its
 * converter encodes the record as two consecutive strings, traceId followed by baggage, and Config
 * carries it as an optional field.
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

record DistributedTracingMetadata(
    string traceId, string baggage) {
}

internal class FfiConverterTypeDistributedTracingMetadata : FfiConverterRustBuffer<DistributedTracingMetadata> {
    public static FfiConverterTypeDistributedTracingMetadata INSTANCE = new FfiConverterTypeDistributedTracingMetadata();

    public override DistributedTracingMetadata Read(BigEndianStream stream) {
        // traceId is read before baggage; arguments are evaluated in written order, matching the
        // order used by Write.
        return new DistributedTracingMetadata(
            traceId: FfiConverterString.INSTANCE.Read(stream),
            baggage: FfiConverterString.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(DistributedTracingMetadata value) {
        // The size is just the two string sizes added together, with no extra header for the
        // record itself.
        return
            FfiConverterString.INSTANCE.AllocationSize(value.traceId) +
            FfiConverterString.INSTANCE.AllocationSize(value.baggage);
    }

    public override void Write(DistributedTracingMetadata value, BigEndianStream stream) {
            // Swapping these two calls would make Read place baggage into traceId and the reverse,
            // since nothing in the encoding marks which string is which.
            FfiConverterString.INSTANCE.Write(value.traceId, stream);
            FfiConverterString.INSTANCE.Write(value.baggage, stream);
    }
}
}
