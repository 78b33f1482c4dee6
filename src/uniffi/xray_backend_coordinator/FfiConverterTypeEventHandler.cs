/*
 * Passes EventHandler objects across the FFI boundary as integer handles. Lower stores the managed
 * object in handleMap and returns its handle. Lift does not look the value up in that map; it
 * wraps the incoming pointer in a new EventHandlerImpl. Read and Write carry the value as a single
 * 64-bit long.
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

internal class FfiConverterTypeEventHandler: FfiConverter<EventHandler, nint> {
    /// <summary>
    /// Each Lower call inserts a new entry, so writing the same handler twice produces two entries,
    /// and this class never removes any.
    /// </summary>
    public ConcurrentHandleMap<EventHandler> handleMap = new ConcurrentHandleMap<EventHandler>();

    public override nint Lower(EventHandler value) {
        return (nint) handleMap.Insert(value);
    }

    public override EventHandler Lift(nint value) {
        return new EventHandlerImpl((NativePointer) value);
    }

    public override EventHandler Read(BigEndianStream stream) {
        // The long read from the stream is turned into a pointer and lifted into a fresh
        // EventHandlerImpl.
        return Lift(new System.IntPtr(stream.ReadLong()));
    }

    public override int AllocationSize(EventHandler value) {
        // This fixed size matches the single long that Write emits.
        return 8;
    }

    public override void Write(EventHandler value, BigEndianStream stream) {
        stream.WriteLong(Lower(value).ToInt64());
    }

    public static FfiConverterTypeEventHandler INSTANCE = new FfiConverterTypeEventHandler();
}
}
