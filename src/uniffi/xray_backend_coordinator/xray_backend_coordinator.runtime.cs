// uniffi runtime scaffolding for the native library "xray_backend_coordinator"
// (xray_backend_coordinator.dll, the Rust backend coordinator), which ships beside the packaged
// program and is not part of this repository. Written beside the committed pieces of the
// generated bindings, in the same generated style: the RustBuffer and stream runtime, the
// primitive and compound converters, call status and error handling, async futures, the handle
// map, _UniFFILib with its imports, and the EventHandler callback interface with its vtable.
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {
    // This is a helper for safely working with byte buffers returned from the Rust code.
    // A rust-owned buffer is represented by its capacity, its current length, and a
    // pointer to the underlying data.
    [StructLayout(LayoutKind.Sequential)]
    internal struct RustBuffer {
        /// <summary>
        /// Field order and types must match the native buffer struct byte for byte, because it is
        /// passed by value across the boundary. capacity is the size of the allocation, len the
        /// number of those bytes in use, and data points at the first byte.
        /// </summary>
        public ulong capacity;
        public ulong len;
        public IntPtr data;

        /// <summary>
        /// Asks the native allocator for size bytes through RustCall, so a panic or error status
        /// becomes an exception. Convert.ToUInt64 throws OverflowException for a negative size
        /// before any native call is made.
        /// </summary>
        public static RustBuffer Alloc(int size) {
            return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
                var buffer = _UniFFILib.ffi_xray_backend_coordinator_rustbuffer_alloc(Convert.ToUInt64(size), ref status);
                // Any result whose data pointer is null is rejected here, whatever size was asked
                // for. No buffer is returned to the caller in that case.
                if (buffer.data == IntPtr.Zero) {
                    throw new AllocationException($"RustBuffer.Alloc() returned null data pointer (size={size})");
                }
                return buffer;
            });
        }

        /// <summary>
        /// Hands the buffer back to the native allocator. The struct is a copy, so the caller's own
        /// RustBuffer still holds the old pointer and must not be read afterwards.
        /// </summary>
        public static void Free(RustBuffer buffer) {
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
                _UniFFILib.ffi_xray_backend_coordinator_rustbuffer_free(buffer, ref status);
            });
        }

        /// <summary>
        /// Wraps the native memory without copying it. The stream covers only the first len bytes,
        /// so reads stop at the used part, and it is valid only until the buffer is freed.
        /// </summary>
        public BigEndianStream AsStream() {
            unsafe {
                return new BigEndianStream(new UnmanagedMemoryStream((byte*)data.ToPointer(), Convert.ToInt64(len)));
            }
        }

        /// <summary>
        /// Length and capacity of the stream are both set to the buffer's capacity, so a writer can
        /// fill the whole allocation. Its final Position is the count of bytes written.
        /// </summary>
        public BigEndianStream AsWriteableStream() {
            unsafe {
                return new BigEndianStream(new UnmanagedMemoryStream((byte*)data.ToPointer(), Convert.ToInt64(capacity), Convert.ToInt64(capacity), FileAccess.Write));
            }
        }
    }

    // The FfiConverter interface handles converter types to and from the FFI
    internal abstract class FfiConverter<CsType, FfiType> {
        // Convert an FFI type to a C# type
        public abstract CsType Lift(FfiType value);

        // Convert C# type to an FFI type
        public abstract FfiType Lower(CsType value);

        // Read a C# type from a `ByteBuffer`
        public abstract CsType Read(BigEndianStream stream);

        // Calculate bytes to allocate when creating a `RustBuffer`
        //
        // This must return at least as many bytes as the write() function will
        // write.
        public abstract int AllocationSize(CsType value);

        // Write a C# type to a `ByteBuffer`
        public abstract void Write(CsType value, BigEndianStream stream);

        // Lower a value into a `RustBuffer`
        public RustBuffer LowerIntoRustBuffer(CsType value) {
            // Sizing comes from AllocationSize. For a byte array of 2 bytes that is 4 + 2 = 6:
            // Write puts a 4-byte length and the 2 bytes, and len becomes 6. If Write goes past
            // the capacity, the fixed-size stream throws.
            var rbuf = RustBuffer.Alloc(AllocationSize(value));
            try {
                var stream = rbuf.AsWriteableStream();
                Write(value, stream);
                // len is taken from how far Write actually got, not from the allocation. A
                // generous AllocationSize therefore leaves spare capacity but still a correct
                // length.
                rbuf.len = Convert.ToUInt64(stream.Position);
                return rbuf;
            } catch {
                // Frees the native allocation on any failure while writing, then rethrows the
                // original exception unchanged.
                RustBuffer.Free(rbuf);
                throw;
            }
        }

        // Lift a value from a `RustBuffer`.
        protected CsType LiftFromRustBuffer(RustBuffer rbuf) {
            // Takes ownership of rbuf. The finally block frees it on every path, including a
            // failed Read, so callers must not free or reuse the buffer after lifting.
            var stream = rbuf.AsStream();
            try {
               var item = Read(stream);
               // Leftover bytes mean the reader consumed less than the writer produced. The
               // layouts disagree, so the call fails instead of returning a value that may be
               // misread.
               if (stream.HasRemaining()) {
                   throw new InternalException("junk remaining in buffer after lifting, something is very wrong!!");
               }
               return item;
            } finally {
                RustBuffer.Free(rbuf);
            }
        }
    }

    // FfiConverter that uses `RustBuffer` as the FfiType
    internal abstract class FfiConverterRustBuffer<CsType>: FfiConverter<CsType, RustBuffer> {
        /// <summary>
        /// Compound types cross the boundary only as serialized buffers. Lift reads one value and
        /// frees the buffer.
        /// </summary>
        public override CsType Lift(RustBuffer value) {
            return LiftFromRustBuffer(value);
        }
        /// <summary>
        /// Lower allocates a fresh native buffer that the receiving side takes over.
        /// </summary>
        public override RustBuffer Lower(CsType value) {
            return LowerIntoRustBuffer(value);
        }
    }
}
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {
    // Big endian streams are not yet available in dotnet :'(
    // https://github.com/dotnet/runtime/issues/26904
    internal class BigEndianStream {
        /// <summary>
        /// The wrapped stream is neither owned nor disposed here. All reads and writes advance its
        /// Position directly.
        /// </summary>
        Stream stream;
        public BigEndianStream(Stream stream) {
            this.stream = stream;
        }

        /// <summary>
        /// Depends on the underlying stream reporting Length, which the unmanaged memory streams
        /// built in RustBuffer do.
        /// </summary>
        public bool HasRemaining() {
            return (stream.Length - stream.Position) > 0;
        }

        public long Position {
            get => stream.Position;
            set => stream.Position = value;
        }

        public void WriteBytes(byte[] value) {
            stream.Write(value, 0, value.Length);
        }

        public void WriteByte(byte value) {
            stream.WriteByte(value);
        }

        /// <summary>
        /// Writes the most significant byte first. 0x01020304 becomes 01 02 03 04.
        /// </summary>
        public void WriteUInt(uint value) {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        /// <summary>
        /// Writes the high 32 bits, then the low 32 bits. 0x0000000100000002 becomes 00 00 00 01 00
        /// 00 00 02.
        /// </summary>
        public void WriteULong(ulong value) {
            WriteUInt((uint)(value >> 32));
            WriteUInt((uint)value);
        }

        /// <summary>
        /// Writes the two's-complement bit pattern unchanged, so -1 becomes FF FF FF FF.
        /// </summary>
        public void WriteInt(int value) {
            WriteUInt((uint)value);
        }

        public void WriteLong(long value) {
            WriteULong((ulong)value);
        }

        /// <summary>
        /// Writes the IEEE 754 bit pattern as a big-endian long. 1.0 has bits 0x3FF0000000000000,
        /// so the bytes are 3F F0 followed by six zeros.
        /// </summary>
        public void WriteDouble(double value) {
            WriteLong(BitConverter.DoubleToInt64Bits(value));
        }

        /// <summary>
        /// The bound check runs before the array is allocated. A length larger than the remaining
        /// bytes throws StreamUnderflowException instead of a partial read.
        /// </summary>
        public byte[] ReadBytes(int length) {
            CheckRemaining(length);
            byte[] result = new byte[length];
            stream.ReadExactly(result, 0, length);
            return result;
        }

        public byte ReadByte() {
            CheckRemaining(1);
            // CheckRemaining guarantees a byte is available, so stream.ReadByte never returns -1
            // here and Convert.ToByte never sees it.
            return Convert.ToByte(stream.ReadByte());
        }

        /// <summary>
        /// C# evaluates operands left to right and shifts bind tighter than |, so the first byte
        /// read lands in bits 24 to 31. The bytes 00 00 01 00 give 256.
        /// </summary>
        public uint ReadUInt() {
            CheckRemaining(4);
            return (uint)(stream.ReadByte() << 24
                | stream.ReadByte() << 16
                | stream.ReadByte() << 8
                | stream.ReadByte());
        }

        public ulong ReadULong() {
            // The left ReadUInt runs first, so the high word is read first. Each half checks its
            // own 4 bytes: with 6 bytes left, the first read succeeds and the second throws after
            // Position has already moved by 4.
            return (ulong)ReadUInt() << 32 | (ulong)ReadUInt();
        }

        /// <summary>
        /// Reinterprets the unsigned bits as signed, so FF FF FF FF reads as -1.
        /// </summary>
        public int ReadInt() {
            return (int)ReadUInt();
        }

        public long ReadLong() {
            return (long)ReadULong();
        }

        public double ReadDouble() {
            return BitConverter.Int64BitsToDouble(ReadLong());
        }

        /// <summary>
        /// Compares against the stream's Length, not any larger capacity, so reads cannot go past
        /// the end of the data.
        /// </summary>
        private void CheckRemaining(int length) {
            if (stream.Length - stream.Position < length) {
                throw new StreamUnderflowException();
            }
        }
    }
}
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {
    // A handful of classes and functions to support the generated data structures.
    // Error runtime.
    [StructLayout(LayoutKind.Sequential)]
    internal struct UniffiRustCallStatus {
        /// <summary>
        /// The native side writes code and, for errors and panics, error_buf. The helpers below
        /// read the code as 0 for success, 1 for error and 2 for panic; any other value is reported
        /// as unknown.
        /// </summary>
        public sbyte code;
        public RustBuffer error_buf;

        public bool IsSuccess() {
            return code == 0;
        }

        public bool IsError() {
            return code == 1;
        }

        public bool IsPanic() {
            return code == 2;
        }
    }

    // Base class for all uniffi exceptions
    internal class UniffiException: System.Exception {
        /// <summary>
        /// Common base so callers can catch every error these helpers raise for a failed native
        /// call with one handler.
        /// </summary>
        public UniffiException(): base() {}
        public UniffiException(string message): base(message) {}
    }

    /// <summary>
    /// Raised when a call with no declared error type still reports code 1.
    /// </summary>
    internal class UndeclaredErrorException: UniffiException {
        public UndeclaredErrorException(string message): base(message) {}
    }

    /// <summary>
    /// Raised when the native side reports code 2. It carries the panic message when one was sent.
    /// </summary>
    internal class PanicException: UniffiException {
        public PanicException(string message): base(message) {}
    }

    /// <summary>
    /// Raised by RustBuffer.Alloc when the allocator returns a null data pointer.
    /// </summary>
    internal class AllocationException: UniffiException {
        public AllocationException(string message): base(message) {}
    }

    /// <summary>
    /// Raised for states the protocol does not allow: junk left in a buffer, an unknown status
    /// code, or a handle missing from a map.
    /// </summary>
    internal class InternalException: UniffiException {
        public InternalException(string message): base(message) {}
    }

    /// <summary>
    /// Derives from System.Exception and not from UniffiException, so a catch of UniffiException
    /// does not catch an underflow.
    /// </summary>
    internal class StreamUnderflowException: System.Exception {
        public StreamUnderflowException() {
        }
    }

    // Each top-level error class has a companion object that can lift the error from the call status's rust buffer
    internal interface CallStatusErrorHandler<E> where E: System.Exception {
        /// <summary>
        /// Implementations take ownership of error_buf. They must consume or free it and return the
        /// exception the caller will throw.
        /// </summary>
        E Lift(RustBuffer error_buf);
    }

    // CallStatusErrorHandler implementation for times when we don't expect a CALL_ERROR
    internal class NullCallStatusErrorHandler: CallStatusErrorHandler<UniffiException> {
        /// <summary>
        /// One shared instance serves every call that has no declared error type.
        /// </summary>
        public static NullCallStatusErrorHandler INSTANCE = new NullCallStatusErrorHandler();

        /// <summary>
        /// The buffer is freed unread, so whatever the native side put in it is discarded and only
        /// a fixed message remains.
        /// </summary>
        public UniffiException Lift(RustBuffer error_buf) {
            RustBuffer.Free(error_buf);
            return new UndeclaredErrorException("library has returned an error not declared in UNIFFI interface file");
        }
    }

    // Helpers for calling Rust
    // In practice we usually need to be synchronized to call this safely, so it doesn't
    // synchronize itself
    internal class _UniffiHelpers {
        /// <summary>
        /// status is passed by ref so the native function fills in the helper's own struct.
        /// </summary>
        public delegate void RustCallAction(ref UniffiRustCallStatus status);
        public delegate U RustCallFunc<out U>(ref UniffiRustCallStatus status);

        // Call a rust function that returns a Result<>.  Pass in the Error class companion that corresponds to the Err
        public static U RustCallWithError<U, E>(CallStatusErrorHandler<E> errorHandler, RustCallFunc<U> callback)
            where E: UniffiException
        {
            // A new status has code 0, which counts as success. A call that never writes status is
            // therefore treated as having succeeded.
            var status = new UniffiRustCallStatus();
            // The returned value is used only on success. On an error or panic it is ignored and
            // the status decides the exception.
            var return_value = callback(ref status);
            if (status.IsSuccess()) {
                return return_value;
            } else if (status.IsError()) {
                // The handler turns the error buffer into the typed exception and takes over the
                // buffer.
                throw errorHandler.Lift(status.error_buf);
            } else if (status.IsPanic()) {
                // when the rust code sees a panic, it tries to construct a rustbuffer
                // with the message.  but if that code panics, then it just sends back
                // an empty buffer.
                if (status.error_buf.len > 0) {
                    // A non-empty buffer holds the panic message. An empty one means the native
                    // side could not build a message, so a fixed text is used instead.
                    throw new PanicException(FfiConverterString.INSTANCE.Lift(status.error_buf));
                } else {
                    throw new PanicException("Rust panic");
                }
            } else {
                throw new InternalException($"Unknown rust call status: {status.code}");
            }
        }

        // Call a rust function that returns a Result<>.  Pass in the Error class companion that corresponds to the Err
        public static void RustCallWithError<E>(CallStatusErrorHandler<E> errorHandler, RustCallAction callback)
            where E: UniffiException
        {
            // Wraps a void call in a function that returns a dummy 0, so both overloads share one
            // status-checking path.
            _UniffiHelpers.RustCallWithError(errorHandler, (ref UniffiRustCallStatus status) => {
                callback(ref status);
                return 0;
            });
        }

        // Call a rust function that returns a plain value
        public static U RustCall<U>(RustCallFunc<U> callback) {
            // With the null handler, a code 1 from a call with no declared error becomes
            // UndeclaredErrorException.
            return _UniffiHelpers.RustCallWithError(NullCallStatusErrorHandler.INSTANCE, callback);
        }

        // Call a rust function that returns a plain value
        public static void RustCall(RustCallAction callback) {
            // Void form of RustCall, using the same dummy-value wrapping as above.
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
                callback(ref status);
                return 0;
            });
        }
    }

    /// <summary>
    /// Maps ulong handles to managed objects, so native code can refer to C# objects by number. One
    /// lock guards the map and the counter. Handles start at 1 and increase with every insert, so 0
    /// is never issued and no handle is given out twice.
    /// </summary>
    internal class ConcurrentHandleMap<T> where T: notnull {
        Dictionary<ulong, T> map = new Dictionary<ulong, T>();

        Object lock_ = new Object();
        ulong currentHandle = 0;

        /// <summary>
        /// The first Insert returns 1 and the next returns 2. The same object inserted twice gets
        /// two separate handles, each of which must be removed on its own.
        /// </summary>
        public ulong Insert(T obj) {
            lock (lock_) {
                currentHandle += 1;
                map[currentHandle] = obj;
                return currentHandle;
            }
        }

        /// <summary>
        /// Looks up the object without removing it, so the same handle can be used for any number
        /// of calls.
        /// </summary>
        public bool TryGet(ulong handle, out T result) {
            lock (lock_) {
                #pragma warning disable 8601 // Possible null reference assignment
                return map.TryGetValue(handle, out result);
                #pragma warning restore 8601
            }
        }

        /// <summary>
        /// Discards the removed value. An unknown handle returns false instead of throwing.
        /// </summary>
        public bool Remove(ulong handle) {
            return Remove(handle, out T result);
        }

        /// <summary>
        /// The lookup and the removal happen under one lock. If two callers remove the same handle
        /// at once, only one of them gets true and the object.
        /// </summary>
        public bool Remove(ulong handle, out T result) {
            lock (lock_) {
                // Possible null reference assignment
                #pragma warning disable 8601
                if (map.TryGetValue(handle, out result)) {
                #pragma warning restore 8601
                    map.Remove(handle);
                    return true;
                } else {
                    return false;
                }
            }
        }
    }
}
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {
    // Contains loading, initialization code,
    // and the FFI Function declarations in a com.sun.jna.Library.
    internal static class _UniFFILib {
        /// <summary>
        /// Every delegate here uses Cdecl so that the function pointers made from them match the
        /// native calling convention.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void UniffiRustFutureContinuationCallback(ulong @data, sbyte @pollResult);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void UniffiForeignFutureFree(ulong @handle);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void UniffiCallbackInterfaceFree(ulong @handle);

        /// <summary>
        /// Returned to the native side for a C# async callback. handle names the running task, and
        /// free is the function the native side calls to release it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct UniffiForeignFuture {
            public ulong @handle;
            public IntPtr @free;
        }

        /// <summary>
        /// Passed by value to the completion callback: the lowered return value together with the
        /// status that says whether it is valid.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct UniffiForeignFutureStructRustBuffer {
            public RustBuffer @returnValue;
            public UniffiRustCallStatus @callStatus;
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void UniffiForeignFutureCompleteRustBuffer(ulong @callbackData, UniffiForeignFutureStructRustBuffer @result);

        /// <summary>
        /// Signatures for the four event-handler slots. Each takes the handler's handle first; the
        /// async request slot gets a completion callback and its data instead of a status.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void UniffiCallbackInterfaceEventHandlerMethod0(ulong @uniffiHandle, RustBuffer @level, RustBuffer @message, IntPtr @uniffiOutReturn, ref UniffiRustCallStatus callStatus);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void UniffiCallbackInterfaceEventHandlerMethod1(ulong @uniffiHandle, IntPtr @uniffiOutReturn, ref UniffiRustCallStatus callStatus);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void UniffiCallbackInterfaceEventHandlerMethod2(ulong @uniffiHandle, RustBuffer @uuid, RustBuffer @method, RustBuffer @destination, RustBuffer @data, IntPtr @uniffiFutureCallback, ulong @uniffiCallbackData, ref UniffiForeignFuture @uniffiOutReturn);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void UniffiCallbackInterfaceEventHandlerMethod3(ulong @uniffiHandle, RustBuffer @method, RustBuffer @data, IntPtr @uniffiOutReturn, ref UniffiRustCallStatus callStatus);

        /// <summary>
        /// Field order must match the native vtable layout, since Register copies this struct into
        /// unmanaged memory as it is. Each field holds a function pointer for one callback, with
        /// the free function last.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct UniffiVTableCallbackInterfaceEventHandler {
            public IntPtr @onBackendLog;
            public IntPtr @onFailure;
            public IntPtr @onRequest;
            public IntPtr @onNotification;
            public IntPtr @uniffiFree;
        }

        /// <summary>
        /// The static constructor runs before the first access to any member of this class. The
        /// event-handler vtable is therefore registered with the library before any native function
        /// here is called.
        /// </summary>
        static _UniFFILib() {
            UniffiCallbackInterfaceEventHandler.Register();
        }

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr uniffi_xray_backend_coordinator_fn_clone_coordinator(IntPtr @ptr, ref UniffiRustCallStatus _uniffi_out_err);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void uniffi_xray_backend_coordinator_fn_free_coordinator(IntPtr @ptr, ref UniffiRustCallStatus _uniffi_out_err);

        /// <summary>
        /// The config crosses as a serialized buffer. The event handler crosses as a number rather
        /// than an object pointer.
        /// </summary>
        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr uniffi_xray_backend_coordinator_fn_constructor_coordinator_new(RustBuffer @config, nint @eventHandler, ref UniffiRustCallStatus _uniffi_out_err);

        /// <summary>
        /// The coordinator methods take no status argument and return a native future handle. Their
        /// results and errors arrive only through the poll, complete and free functions further
        /// down.
        /// </summary>
        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr uniffi_xray_backend_coordinator_fn_method_coordinator_get_state(IntPtr @ptr);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr uniffi_xray_backend_coordinator_fn_method_coordinator_send(IntPtr @ptr, RustBuffer @id, RustBuffer @method, RustBuffer @data, RustBuffer @timeout);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr uniffi_xray_backend_coordinator_fn_method_coordinator_start(IntPtr @ptr);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr uniffi_xray_backend_coordinator_fn_method_coordinator_stop(IntPtr @ptr);

        /// <summary>
        /// Clone and free for the event-handler object, following the same pattern as the
        /// coordinator pair above.
        /// </summary>
        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr uniffi_xray_backend_coordinator_fn_clone_eventhandler(IntPtr @ptr, ref UniffiRustCallStatus _uniffi_out_err);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void uniffi_xray_backend_coordinator_fn_free_eventhandler(IntPtr @ptr, ref UniffiRustCallStatus _uniffi_out_err);

        /// <summary>
        /// Receives the pointer to the vtable filled in by
        /// UniffiCallbackInterfaceEventHandler.Register.
        /// </summary>
        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void uniffi_xray_backend_coordinator_fn_init_callback_vtable_eventhandler(IntPtr @vtable);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void uniffi_xray_backend_coordinator_fn_method_eventhandler_on_backend_log(IntPtr @ptr, RustBuffer @level, RustBuffer @message, ref UniffiRustCallStatus _uniffi_out_err);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void uniffi_xray_backend_coordinator_fn_method_eventhandler_on_failure(IntPtr @ptr, ref UniffiRustCallStatus _uniffi_out_err);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr uniffi_xray_backend_coordinator_fn_method_eventhandler_on_request(IntPtr @ptr, RustBuffer @uuid, RustBuffer @method, RustBuffer @destination, RustBuffer @data);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void uniffi_xray_backend_coordinator_fn_method_eventhandler_on_notification(IntPtr @ptr, RustBuffer @method, RustBuffer @data, ref UniffiRustCallStatus _uniffi_out_err);

        /// <summary>
        /// Allocator pair that backs RustBuffer.Alloc and RustBuffer.Free.
        /// </summary>
        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern RustBuffer ffi_xray_backend_coordinator_rustbuffer_alloc(ulong @size, ref UniffiRustCallStatus _uniffi_out_err);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ffi_xray_backend_coordinator_rustbuffer_free(RustBuffer @buf, ref UniffiRustCallStatus _uniffi_out_err);

        /// <summary>
        /// callbackData carries a continuation handle from _UniFFIAsync. The library passes it back
        /// to the callback together with a poll result.
        /// </summary>
        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ffi_xray_backend_coordinator_rust_future_poll_rust_buffer(IntPtr @handle, UniffiRustFutureContinuationCallback @callback, IntPtr @callbackData);

        /// <summary>
        /// Valid only once polling has reported ready. It yields the future's result, and any error
        /// is written into the status.
        /// </summary>
        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern RustBuffer ffi_xray_backend_coordinator_rust_future_complete_rust_buffer(IntPtr @handle, ref UniffiRustCallStatus _uniffi_out_err);

        /// <summary>
        /// Releases the native future. _UniFFIAsync calls it exactly once, in a finally block,
        /// after completion or failure.
        /// </summary>
        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ffi_xray_backend_coordinator_rust_future_free_rust_buffer(IntPtr @handle);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ffi_xray_backend_coordinator_rust_future_poll_void(IntPtr @handle, UniffiRustFutureContinuationCallback @callback, IntPtr @callbackData);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ffi_xray_backend_coordinator_rust_future_complete_void(IntPtr @handle, ref UniffiRustCallStatus _uniffi_out_err);

        [DllImport("xray_backend_coordinator", CallingConvention = CallingConvention.Cdecl)]
        public static extern void ffi_xray_backend_coordinator_rust_future_free_void(IntPtr @handle);
    }
}
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {
    /// <summary>
    /// Drives native futures: poll with a continuation callback, wait for the library to call back
    /// with a poll result, poll again until it reports ready, then complete the future and free it.
    /// It also holds the tasks started for C# async callbacks until the native side releases them.
    /// </summary>
    internal static class _UniFFIAsync {
        /// <summary>
        /// Only 0 counts as ready. Any other poll result makes PollFuture poll again.
        /// </summary>
        internal const sbyte UNIFFI_RUST_FUTURE_POLL_READY = 0;
        // internal const sbyte UNIFFI_RUST_FUTURE_POLL_MAYBE_READY = 1;

        internal static ConcurrentHandleMap<TaskCompletionSource<sbyte>> _async_handle_map = new ConcurrentHandleMap<TaskCompletionSource<sbyte>>();
        /// <summary>
        /// _async_handle_map above holds the pending continuation sources. This map holds the tasks
        /// started for C# async callbacks, keyed by the handle given to the native side, until it
        /// calls the free callback.
        /// </summary>
        internal static ConcurrentHandleMap<Task> _foreign_futures_map = new ConcurrentHandleMap<Task>();

        // FFI type for Rust future continuations
        internal class UniffiRustFutureContinuationCallback
        {
            /// <summary>
            /// Keeping the delegate in a static field stops the garbage collector from reclaiming
            /// it while native code still holds the function pointer made from it.
            /// </summary>
            public static _UniFFILib.UniffiRustFutureContinuationCallback callback = Callback;

            /// <summary>
            /// Removing the entry means each continuation handle completes at most one wait. A
            /// handle that is unknown, for example one delivered twice, throws InternalException.
            /// </summary>
            public static void Callback(ulong continuationHandle, sbyte pollResult)
            {
                if (_async_handle_map.Remove(continuationHandle, out TaskCompletionSource<sbyte> task))
                {
                    // Because the source was created with RunContinuationsAsynchronously, the
                    // awaiting code resumes on the thread pool and not inline on the native thread
                    // making this call.
                    task.SetResult(pollResult);
                }
                else
                {
                    throw new InternalException($"Unable to find continuation handle: {continuationHandle}");
                }
            }
        }

        // Called by Rust when it drops a future returned by a foreign (C#) async method.
        internal class UniffiForeignFutureFreeCallback
        {
            /// <summary>
            /// Held in a static field for the same lifetime reason as the continuation callback.
            /// </summary>
            public static _UniFFILib.UniffiForeignFutureFree callback = Callback;

            /// <summary>
            /// Dropping the map entry does not cancel the task; it only stops this code holding on
            /// to it. An unknown handle is ignored.
            /// </summary>
            public static void Callback(ulong handle)
            {
                _foreign_futures_map.Remove(handle);
            }
        }

        public delegate F CompleteFuncDelegate<F>(IntPtr ptr, ref UniffiRustCallStatus status);

        public delegate void CompleteActionDelegate(IntPtr ptr, ref UniffiRustCallStatus status);

        /// <summary>
        /// Each round creates a fresh completion source, registers it and passes its handle as
        /// callbackData. For example, round one gets handle 1 and a result of 1, not ready, so the
        /// loop repeats; round two gets handle 2 and a result of 0, so the loop ends.
        /// </summary>
        private static async Task PollFuture(IntPtr rustFuture, Action<IntPtr, _UniFFILib.UniffiRustFutureContinuationCallback, IntPtr> pollFunc)
        {
            sbyte pollResult;
            do
            {
                // RunContinuationsAsynchronously keeps the rest of the async call off the native
                // callback thread.
                var tcs = new TaskCompletionSource<sbyte>(TaskCreationOptions.RunContinuationsAsynchronously);
                // Registering before pollFunc means the handle is already in the map whenever the
                // callback arrives, even if it fires during pollFunc itself.
                ulong mapEntry = _async_handle_map.Insert(tcs);
                pollFunc(rustFuture, UniffiRustFutureContinuationCallback.callback, (IntPtr)mapEntry);
                pollResult = await tcs.Task;
            }
            while(pollResult != UNIFFI_RUST_FUTURE_POLL_READY);
        }

        /// <summary>
        /// Order matters: poll until ready, then complete to get the raw result F and the status,
        /// then lift F into T. The finally block frees the future whether polling, completion or
        /// lifting throws, so the future must not be touched afterwards.
        /// </summary>
        public static async Task<T> UniffiRustCallAsync<T, F, E>(
            IntPtr rustFuture,
            Action<IntPtr, _UniFFILib.UniffiRustFutureContinuationCallback, IntPtr> pollFunc,
            CompleteFuncDelegate<F> completeFunc,
            Action<IntPtr> freeFunc,
            Func<F, T> liftFunc,
            CallStatusErrorHandler<E> errorHandler
        ) where E : UniffiException
        {
            try {
                await PollFuture(rustFuture, pollFunc);
                // Completion goes through RustCallWithError, so an error status becomes the
                // handler's typed exception and a panic becomes PanicException.
                var result = _UniffiHelpers.RustCallWithError(errorHandler, (ref UniffiRustCallStatus status) => completeFunc(rustFuture, ref status));
                return liftFunc(result);
            }
            finally
            {
                freeFunc(rustFuture);
            }
        }

        /// <summary>
        /// Void form with the same poll, complete and free order, but nothing to lift.
        /// </summary>
        public static async Task UniffiRustCallAsync<E>(
            IntPtr rustFuture,
            Action<IntPtr, _UniFFILib.UniffiRustFutureContinuationCallback, IntPtr> pollFunc,
            CompleteActionDelegate completeFunc,
            Action<IntPtr> freeFunc,
            CallStatusErrorHandler<E> errorHandler
        ) where E : UniffiException
        {
            try {
                await PollFuture(rustFuture, pollFunc);
                _UniffiHelpers.RustCallWithError(errorHandler, (ref UniffiRustCallStatus status) => completeFunc(rustFuture, ref status));
            }
            finally
            {
                freeFunc(rustFuture);
            }
        }
    }
}
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {
    /// <summary>
    /// A 32-bit int crosses the boundary directly, so Lift and Lower return the value unchanged.
    /// Read and Write handle it only when it is nested inside a buffer, where it takes 4 big-endian
    /// bytes.
    /// </summary>
    class FfiConverterInt32: FfiConverter<int, int> {
        public static FfiConverterInt32 INSTANCE = new FfiConverterInt32();

        public override int Lift(int value) {
            return value;
        }

        public override int Read(BigEndianStream stream) {
            return stream.ReadInt();
        }

        public override int Lower(int value) {
            return value;
        }

        public override int AllocationSize(int value) {
            return 4;
        }

        public override void Write(int value, BigEndianStream stream) {
            stream.WriteInt(value);
        }
    }

    /// <summary>
    /// Same scheme for uint: passed through unchanged, and 4 bytes inside a buffer.
    /// </summary>
    class FfiConverterUInt32: FfiConverter<uint, uint> {
        public static FfiConverterUInt32 INSTANCE = new FfiConverterUInt32();

        public override uint Lift(uint value) {
            return value;
        }

        public override uint Read(BigEndianStream stream) {
            return stream.ReadUInt();
        }

        public override uint Lower(uint value) {
            return value;
        }

        public override int AllocationSize(uint value) {
            return 4;
        }

        public override void Write(uint value, BigEndianStream stream) {
            stream.WriteUInt(value);
        }
    }

    /// <summary>
    /// Same scheme for double: passed through unchanged, and 8 bytes of IEEE 754 bits inside a
    /// buffer.
    /// </summary>
    class FfiConverterDouble: FfiConverter<double, double> {
        public static FfiConverterDouble INSTANCE = new FfiConverterDouble();

        public override double Lift(double value) {
            return value;
        }

        public override double Read(BigEndianStream stream) {
            return stream.ReadDouble();
        }

        public override double Lower(double value) {
            return value;
        }

        public override int AllocationSize(double value) {
            return 8;
        }

        public override void Write(double value, BigEndianStream stream) {
            stream.WriteDouble(value);
        }
    }

    /// <summary>
    /// A bool crosses as an sbyte. Any non-zero value lifts to true, and Lower produces only 1 or
    /// 0.
    /// </summary>
    class FfiConverterBoolean: FfiConverter<bool, sbyte> {
        public static FfiConverterBoolean INSTANCE = new FfiConverterBoolean();

        public override bool Lift(sbyte value) {
            return value != 0;
        }

        public override bool Read(BigEndianStream stream) {
            // The byte is cast to sbyte before lifting. 0xFF becomes -1, which is non-zero and so
            // lifts to true.
            return Lift((sbyte)stream.ReadByte());
        }

        public override sbyte Lower(bool value) {
            return value ? (sbyte)1 : (sbyte)0;
        }

        public override int AllocationSize(bool value) {
            return 1;
        }

        public override void Write(bool value, BigEndianStream stream) {
            stream.WriteByte((byte)Lower(value));
        }
    }

    /// <summary>
    /// Encodes a 4-byte big-endian length and then the raw bytes. The array {0xAA, 0xBB} becomes 00
    /// 00 00 02 AA BB, six bytes in all.
    /// </summary>
    class FfiConverterByteArray: FfiConverterRustBuffer<byte[]> {
        public static FfiConverterByteArray INSTANCE = new FfiConverterByteArray();

        public override byte[] Read(BigEndianStream stream) {
            // The length is read as a signed int. ReadBytes then checks that many bytes actually
            // remain.
            var length = stream.ReadInt();
            return stream.ReadBytes(length);
        }

        public override int AllocationSize(byte[] value) {
            return 4 + value.Length;
        }

        public override void Write(byte[] value, BigEndianStream stream) {
            stream.WriteInt(value.Length);
            stream.WriteBytes(value);
        }
    }

    /// <summary>
    /// Writes a 1-byte tag, 0 for null and 1 for a value, with the value's own encoding after a 1.
    /// Read treats any non-zero tag as present.
    /// </summary>
    class FfiConverterOptionalTypeDistributedTracingMetadata: FfiConverterRustBuffer<DistributedTracingMetadata?> {
        public static FfiConverterOptionalTypeDistributedTracingMetadata INSTANCE = new FfiConverterOptionalTypeDistributedTracingMetadata();

        public override DistributedTracingMetadata? Read(BigEndianStream stream) {
            if (stream.ReadByte() == (byte)0) {
                return null;
            }
            return FfiConverterTypeDistributedTracingMetadata.INSTANCE.Read(stream);
        }

        /// <summary>
        /// Size is one tag byte, plus the inner value's size when there is one.
        /// </summary>
        public override int AllocationSize(DistributedTracingMetadata? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeDistributedTracingMetadata.INSTANCE.AllocationSize((DistributedTracingMetadata)value);
            }
        }

        public override void Write(DistributedTracingMetadata? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeDistributedTracingMetadata.INSTANCE.Write((DistributedTracingMetadata)value, stream);
            }
        }
    }

    /// <summary>
    /// Encodes a 4-byte item count followed by each string in its own encoding, in order.
    /// </summary>
    class FfiConverterSequenceString: FfiConverterRustBuffer<string[]> {
        public static FfiConverterSequenceString INSTANCE = new FfiConverterSequenceString();

        public override string[] Read(BigEndianStream stream) {
            var length = stream.ReadInt();
            // The count read from the stream sizes the array before any item is read.
            var result = new string[(length)];
            for (int i = 0; i < length; i++) {
                result[i] = FfiConverterString.INSTANCE.Read(stream);
            }
            return result;
        }

        /// <summary>
        /// A null array costs only the 4-byte count, and Write sends a count of 0. Null and an
        /// empty array therefore look the same on the wire, and Read returns an empty array for
        /// both.
        /// </summary>
        public override int AllocationSize(string[] value) {
            var sizeForLength = 4;

            // details/1-empty-list-as-default-method-parameter.md
            if (value == null) {
                return sizeForLength;
            }

            var sizeForItems = value.Select(item => FfiConverterString.INSTANCE.AllocationSize(item)).Sum();
            return sizeForLength + sizeForItems;
        }

        public override void Write(string[] value, BigEndianStream stream) {
            // details/1-empty-list-as-default-method-parameter.md
            if (value == null) {
                stream.WriteInt(0);
                return;
            }

            stream.WriteInt(value.Length);
            foreach (var item in value) {
                FfiConverterString.INSTANCE.Write(item, stream);
            }
        }
    }

    /// <summary>
    /// Encodes a 4-byte pair count followed by key, value, key, value, each in the string encoding.
    /// </summary>
    class FfiConverterDictionaryStringString: FfiConverterRustBuffer<Dictionary<string, string>> {
        public static FfiConverterDictionaryStringString INSTANCE = new FfiConverterDictionaryStringString();

        public override Dictionary<string, string> Read(BigEndianStream stream) {
            var result = new Dictionary<string, string>();
            var len = stream.ReadInt();
            for (int i = 0; i < len; i++) {
                var key = FfiConverterString.INSTANCE.Read(stream);
                var value = FfiConverterString.INSTANCE.Read(stream);
                // The indexer overwrites, so a repeated key keeps its last value instead of
                // throwing.
                result[key] = value;
            }
            return result;
        }

        /// <summary>
        /// A null dictionary is sized and written like an empty one: 4 bytes with a count of 0.
        /// </summary>
        public override int AllocationSize(Dictionary<string, string> value) {
            var sizeForLength = 4;

            // details/1-empty-list-as-default-method-parameter.md
            if (value == null) {
                return sizeForLength;
            }

            var sizeForItems = value.Select(item => FfiConverterString.INSTANCE.AllocationSize(item.Key) +
                FfiConverterString.INSTANCE.AllocationSize(item.Value)).Sum();
            return sizeForLength + sizeForItems;
        }

        public override void Write(Dictionary<string, string> value, BigEndianStream stream) {
            // details/1-empty-list-as-default-method-parameter.md
            if (value == null) {
                stream.WriteInt(0);
                return;
            }

            // Count comes from the same dictionary that is then enumerated, so the written count
            // matches the number of pairs that follow.
            stream.WriteInt(value.Count);
            foreach (var item in value) {
                FfiConverterString.INSTANCE.Write(item.Key, stream);
                FfiConverterString.INSTANCE.Write(item.Value, stream);
            }
        }
    }
}
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {
    /// <summary>
    /// Every member returns a Task, matching the native methods above that return futures instead
    /// of results.
    /// </summary>
    internal interface ICoordinator {
        Task<CoordinatorState> GetState();
        /// <summary>
        /// id and timeout may be null, while method and data must be given.
        /// </summary>
        Task<byte[]> Send(string? id, string method, byte[] data, TimeSpan? timeout);
        Task Start();
        Task<TerminationOutcome> Stop();
    }

    /// <summary>
    /// Implemented by the host; the coordinator calls it for backend logs, a terminal failure,
    /// requests from the backend and notifications.
    /// </summary>
    internal interface EventHandler {
        /// <summary>
        /// Called from native code through the vtable. An exception thrown here is reported back as
        /// an unexpected error instead of crossing into native code.
        /// </summary>
        void OnBackendLog(LogLevel level, string message);
        void OnFailure();
        /// <exception cref="RequestException"></exception>
        Task<byte[]> OnRequest(string uuid, string method, InboundRequestDestination destination, byte[] data);
        void OnNotification(string method, byte[] data);
    }

    // Put the implementation in a struct so we don't pollute the top-level namespace
    internal class UniffiCallbackInterfaceEventHandler {
        /// <summary>
        /// Finds the host's handler object by handle and lifts the level and message from their
        /// buffers before calling it. Lifting frees each buffer on the C# side.
        /// </summary>
        static void OnBackendLog(ulong @uniffiHandle, RustBuffer @level, RustBuffer @message, IntPtr @uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var handle = @uniffiHandle;
            if (FfiConverterTypeEventHandler.INSTANCE.handleMap.TryGet(handle, out var inst)) {
                try {
                    inst.OnBackendLog(FfiConverterTypeLogLevel.INSTANCE.Lift(@level), FfiConverterString.INSTANCE.Lift(@message));
                } catch (Exception e) {
                    // Exceptions are caught so they never unwind into native code. The status
                    // carries e.ToString(), which includes the type and stack trace.
                    _uniffi_out_err.code = UniffiCallbackResponseStatus.UNEXPECTED_ERROR;
                    _uniffi_out_err.error_buf = FfiConverterString.INSTANCE.Lower(e.ToString());
                }
            } else {
                // A handle missing from the map, for example one already freed, is treated as an
                // internal error.
                throw new InternalException($"No callback in handlemap '{handle}'");
            }
        }

        /// <summary>
        /// No arguments to lift. The try/catch works as in OnBackendLog.
        /// </summary>
        static void OnFailure(ulong @uniffiHandle, IntPtr @uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var handle = @uniffiHandle;
            if (FfiConverterTypeEventHandler.INSTANCE.handleMap.TryGet(handle, out var inst)) {
                try {
                    inst.OnFailure();
                } catch (Exception e) {
                    _uniffi_out_err.code = UniffiCallbackResponseStatus.UNEXPECTED_ERROR;
                    _uniffi_out_err.error_buf = FfiConverterString.INSTANCE.Lower(e.ToString());
                }
            } else {
                throw new InternalException($"No callback in handlemap '{handle}'");
            }
        }

        /// <summary>
        /// Lifts every argument on the calling thread before returning, so the native buffers are
        /// consumed at once. The handler then runs on the thread pool, and the result is delivered
        /// later through the completion callback.
        /// </summary>
        static void OnRequest(ulong @uniffiHandle, RustBuffer @uuid, RustBuffer @method, RustBuffer @destination, RustBuffer @data, IntPtr @uniffiFutureCallback, ulong @uniffiCallbackData, ref _UniFFILib.UniffiForeignFuture @uniffiOutReturn) {
            var handle = @uniffiHandle;
            if (FfiConverterTypeEventHandler.INSTANCE.handleMap.TryGet(handle, out var inst)) {
                // Turns the native completion function pointer into a callable delegate.
                var uniffiComplete = Marshal.GetDelegateForFunctionPointer<_UniFFILib.UniffiForeignFutureCompleteRustBuffer>(@uniffiFutureCallback);
                var callbackData = @uniffiCallbackData;
                var liftedUuid = FfiConverterString.INSTANCE.Lift(@uuid);
                var liftedMethod = FfiConverterString.INSTANCE.Lift(@method);
                var liftedDestination = FfiConverterTypeInboundRequestDestination.INSTANCE.Lift(@destination);
                var liftedData = FfiConverterByteArray.INSTANCE.Lift(@data);

                // After the try/catch, uniffiComplete reports result together with the
                // callbackData the native side supplied.
                async Task CallAndComplete() {
                    // A new result has status code 0, which means success unless a catch block
                    // changes it.
                    var result = new _UniFFILib.UniffiForeignFutureStructRustBuffer();
                    try {
                        var returnValue = await inst.OnRequest(liftedUuid, liftedMethod, liftedDestination, liftedData);
                        result.returnValue = FfiConverterByteArray.INSTANCE.Lower(returnValue);
                    } catch (RequestException e) {
                        result.callStatus.code = UniffiCallbackResponseStatus.ERROR;
                        result.callStatus.error_buf = FfiConverterTypeRequestError.INSTANCE.Lower(e);
                    } catch (Exception e) {
                        result.callStatus.code = UniffiCallbackResponseStatus.UNEXPECTED_ERROR;
                        result.callStatus.error_buf = FfiConverterString.INSTANCE.Lower(e.ToString());
                    }
                    uniffiComplete(callbackData, result);
                }

                // Task.Run starts the handler straight away, so this method returns without
                // waiting for it. The task is stored under a new handle, and the free pointer lets
                // the native side drop it from the map.
                @uniffiOutReturn = new _UniFFILib.UniffiForeignFuture {
                    @handle = _UniFFIAsync._foreign_futures_map.Insert(Task.Run(CallAndComplete)),
                    @free = Marshal.GetFunctionPointerForDelegate(_UniFFIAsync.UniffiForeignFutureFreeCallback.callback),
                };
            } else {
                throw new InternalException($"No callback in handlemap '{handle}'");
            }
        }

        /// <summary>
        /// Lifts the method name and the payload, then calls the handler. Exceptions are handled as
        /// in OnBackendLog.
        /// </summary>
        static void OnNotification(ulong @uniffiHandle, RustBuffer @method, RustBuffer @data, IntPtr @uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var handle = @uniffiHandle;
            if (FfiConverterTypeEventHandler.INSTANCE.handleMap.TryGet(handle, out var inst)) {
                try {
                    inst.OnNotification(FfiConverterString.INSTANCE.Lift(@method), FfiConverterByteArray.INSTANCE.Lift(@data));
                } catch (Exception e) {
                    _uniffi_out_err.code = UniffiCallbackResponseStatus.UNEXPECTED_ERROR;
                    _uniffi_out_err.error_buf = FfiConverterString.INSTANCE.Lower(e.ToString());
                }
            } else {
                throw new InternalException($"No callback in handlemap '{handle}'");
            }
        }

        /// <summary>
        /// Called when the native side releases its reference to a handler. The map entry goes
        /// away, and an unknown handle is ignored.
        /// </summary>
        static void UniffiFree(ulong @handle) {
            FfiConverterTypeEventHandler.INSTANCE.handleMap.Remove(@handle);
        }

        // The delegates and the vtable must outlive every call the library makes into them, so
        // they are held in static fields and the vtable lives in unmanaged memory.
        static _UniFFILib.UniffiCallbackInterfaceEventHandlerMethod0 _m0 = OnBackendLog;
        static _UniFFILib.UniffiCallbackInterfaceEventHandlerMethod1 _m1 = OnFailure;
        static _UniFFILib.UniffiCallbackInterfaceEventHandlerMethod2 _m2 = OnRequest;
        static _UniFFILib.UniffiCallbackInterfaceEventHandlerMethod3 _m3 = OnNotification;
        static _UniFFILib.UniffiCallbackInterfaceFree _free = UniffiFree;
        /// <summary>
        /// Zero means the vtable has not been registered yet; Register sets it to the unmanaged
        /// copy.
        /// </summary>
        static IntPtr _vtable = IntPtr.Zero;

        // Registers the foreign callback with the Rust side.
        public static void Register() {
            // Makes repeated calls do nothing. The first call comes from _UniFFILib's static
            // constructor.
            if (_vtable != IntPtr.Zero) {
                return;
            }
            var vtable = new _UniFFILib.UniffiVTableCallbackInterfaceEventHandler {
                @onBackendLog = Marshal.GetFunctionPointerForDelegate(_m0),
                @onFailure = Marshal.GetFunctionPointerForDelegate(_m1),
                @onRequest = Marshal.GetFunctionPointerForDelegate(_m2),
                @onNotification = Marshal.GetFunctionPointerForDelegate(_m3),
                @uniffiFree = Marshal.GetFunctionPointerForDelegate(_free),
            };
            // The vtable struct is copied into unmanaged memory so the native side holds a pointer
            // that the garbage collector cannot move. false is passed because the memory is new
            // and holds no earlier structure to release.
            _vtable = Marshal.AllocHGlobal(Marshal.SizeOf<_UniFFILib.UniffiVTableCallbackInterfaceEventHandler>());
            Marshal.StructureToPtr(vtable, _vtable, false);
            // From here on the library calls back into C# through these slots.
            _UniFFILib.uniffi_xray_backend_coordinator_fn_init_callback_vtable_eventhandler(_vtable);
        }
    }
}
#pragma warning restore 1591
