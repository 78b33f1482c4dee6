/*
 * Moves values and native object handles between C# and a native library. Converters turn strings
 * and durations into and out of RustBuffer byte layouts. Coordinator builds its native object from
 * a config and an event handler, then offers async GetState, Send, Start and Stop; each method
 * lowers its arguments inside CallWithPointer, starts a native future and awaits the lifted result
 * or a mapped error. EventHandlerImpl wraps a native event-handler pointer in the same way and
 * forwards log, failure, request and notification calls. Both handle classes follow one lifetime
 * rule: a call counter starts at one for the object's own reference, goes up around each native
 * call, and frees the native pointer when it reaches zero after Destroy.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.IO;
using System.Threading;
using uniffi.xray_backend_coordinator;
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {
    /// <summary>
    /// Strings have two encodings. Lift and Lower use a bare buffer of UTF-8 bytes. Read and Write,
    /// used when a string sits inside a larger buffer, put a 4-byte length before the bytes.
    /// </summary>
    class FfiConverterString: FfiConverter<string, RustBuffer> {
    
        /// <summary>
        /// One shared converter, used for every string argument and result in this file.
        /// </summary>
        public static FfiConverterString INSTANCE = new FfiConverterString();
    
        // Note: we don't inherit from FfiConverterRustBuffer, because we use a
        // special encoding when lowering/lifting.  We can use `RustBuffer.len` to
        // store our length and avoid writing it out to the buffer.
        public override string Lift(RustBuffer value) {
            // The finally block frees the buffer even if reading or decoding throws, so Lift
            // always consumes the buffer it is given. Convert.ToInt32 throws OverflowException if
            // len does not fit in an int.
            try {
                var bytes = value.AsStream().ReadBytes(Convert.ToInt32(value.len));
                return Encoding.UTF8.GetString(bytes);
            } finally {
                RustBuffer.Free(value);
            }
        }
    
        /// <summary>
        /// Reads the 4-byte length prefix written by Write, then exactly that many bytes. The
        /// length counts UTF-8 bytes, not characters.
        /// </summary>
        public override string Read(BigEndianStream stream) {
            var length = stream.ReadInt();
            var bytes = stream.ReadBytes(length);
            return Encoding.UTF8.GetString(bytes);
        }
    
        /// <summary>
        /// The buffer is sized to the exact byte count and holds no length prefix. Nothing in this
        /// method frees it, so it is handed over to the native call that receives it.
        /// </summary>
        public override RustBuffer Lower(string value) {
            var bytes = Encoding.UTF8.GetBytes(value);
            var buf = RustBuffer.Alloc(bytes.Length);
            buf.AsWriteableStream().WriteBytes(bytes);
            return buf;
            
        }
    
        /// <summary>
        /// Must match what Write emits. For example, "héllo" has 5 characters but 6 UTF-8 bytes
        /// because é takes two, so the size is 4 + 6 = 10.
        /// </summary>
        public override int AllocationSize(string value)
        {
            int size = Encoding.UTF8.GetByteCount(value);
            return sizeof(Int32) + size;
        }
    
        /// <summary>
        /// Writes the byte length, not the character count, so Read can take back exactly these
        /// bytes.
        /// </summary>
        public override void Write(string value, BigEndianStream stream) {
            var bytes = Encoding.UTF8.GetBytes(value);
            stream.WriteInt(bytes.Length);
            stream.WriteBytes(bytes);
        }
    }
}
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {

    /// <summary>
    /// A duration is 12 bytes: an 8-byte count of whole seconds, then a 4-byte count of
    /// nanoseconds.
    /// </summary>
    class FfiConverterDuration: FfiConverterRustBuffer<TimeSpan> {
        public static FfiConverterDuration INSTANCE = new FfiConverterDuration();

        /// <summary>
        /// A TimeSpan tick is 100 ns, so nanoseconds are divided by this on read and ticks are
        /// multiplied by it on write.
        /// </summary>
        const uint NanosecondsPerTick = 100;

        /// Reading from the buffer.
        public override TimeSpan Read(BigEndianStream stream) {
            // Example: seconds = 2 and nanoseconds = 500000000 give 2 * 10000000 + 5000000 =
            // 25000000 ticks, which is 2.5 s. Integer division drops any nanoseconds below 100.
            var seconds = Convert.ToUInt64(stream.ReadULong());
            var nanoseconds = Convert.ToUInt32(stream.ReadUInt());
            return new TimeSpan(Convert.ToInt64((seconds * TimeSpan.TicksPerSecond) + (nanoseconds / NanosecondsPerTick)));
        }

        public override int AllocationSize(TimeSpan value)
        {
            // 8 bytes for the seconds plus 4 bytes for the nanoseconds.
            return 12;
        }

        /// Writing to the buffer.
        public override void Write(TimeSpan value, BigEndianStream stream) {
            // 10^7 is the number of ticks per second. For 25000000 ticks this writes 2 seconds,
            // then 5000000 * 100 = 500000000 nanoseconds. A negative TimeSpan makes
            // Convert.ToUInt64 throw OverflowException.
            stream.WriteULong(Convert.ToUInt64(value.Ticks / (long)Math.Pow(10, 7)));
            stream.WriteUInt(Convert.ToUInt32((value.Ticks % (long)Math.Pow(10, 7)) * NanosecondsPerTick));
        }
    }
}
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {
    
    
    
    /// <summary>
    /// Owns one reference to a native coordinator. All native calls go through CallWithPointer, so
    /// the reference stays alive while a call is using it.
    /// </summary>
    internal class Coordinator: ICoordinator, IDisposable {
        /// <summary>
        /// The owned native pointer. Each call gets a clone of it, never this value itself.
        /// </summary>
        protected IntPtr pointer;
        /// <summary>
        /// Goes from 0 to 1 exactly once, so Destroy gives up the owning count only one time, even
        /// from the finalizer and Dispose together.
        /// </summary>
        private int _wasDestroyed = 0;
        /// <summary>
        /// Starts at 1 for the object's own reference, and each call in progress adds 1. Zero means
        /// the pointer has been freed.
        /// </summary>
        private long _callCounter = 1;

        /// <summary>
        /// Takes ownership of an existing native pointer. The converter's Lift builds objects this
        /// way.
        /// </summary>
        public Coordinator(IntPtr pointer) {
            this.pointer = pointer;
        }
        /// <summary>
        /// Lowers the config and the event handler, calls the native constructor through RustCall,
        /// and passes the pointer it returns to the pointer constructor.
        /// </summary>
        public Coordinator(Config @config, EventHandler @eventHandler) :
            this(
            _UniffiHelpers.RustCall( (ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_xray_backend_coordinator_fn_constructor_coordinator_new(FfiConverterTypeConfig.INSTANCE.Lower(@config), FfiConverterTypeEventHandler.INSTANCE.Lower(@eventHandler), ref _status)
)) {}

        /// <summary>
        /// Releases the owning reference when the object is collected without Dispose having been
        /// called.
        /// </summary>
        ~Coordinator() {
            Destroy();
        }

        /// <summary>
        /// Gives up this object's native reference. It is called only when the counter reaches
        /// zero.
        /// </summary>
        protected void FreeRustArcPtr() {
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_xray_backend_coordinator_fn_free_coordinator(pointer, ref _status));
        }

        /// <summary>
        /// Each call needs its own native reference, because the native method takes ownership of
        /// the pointer it receives.
        /// </summary>
        protected IntPtr CloneRustArcPtr() {
            return _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_xray_backend_coordinator_fn_clone_coordinator(pointer, ref _status));
        }

        /// <summary>
        /// Only the first caller decrements. If calls are still running, freeing waits for the last
        /// one. Example: the counter is 2 during a call, Destroy makes it 1, and the call's
        /// DecrementCallCounter makes it 0 and frees the pointer.
        /// </summary>
        public void Destroy()
        {
            if (Interlocked.CompareExchange(ref _wasDestroyed, 1, 0) == 0) {
                if (Interlocked.Decrement(ref _callCounter) == 0) {
                    FreeRustArcPtr();
                }
            }
        }

        /// <summary>
        /// Suppressing the finalizer after Destroy stops a second, redundant Destroy call.
        /// </summary>
        public void Dispose()
        {
            Destroy();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Increments with a compare-and-swap loop rather than Interlocked.Increment, so it can
        /// refuse a counter that is already 0. That avoids touching a freed pointer. It also
        /// refuses at long.MaxValue so the counter cannot wrap.
        /// </summary>
        private void IncrementCallCounter() {
            while (true) {
                long count = Interlocked.Read(ref _callCounter);
                if (count == 0L) {
                    throw new System.ObjectDisposedException($"'{GetType().Name}' object has already been destroyed");
                }
                if (count == long.MaxValue) {
                    throw new System.OverflowException($"'{GetType().Name}' call counter would overflow");
                }
                // The swap fails if another thread changed the counter after the read. The loop
                // then reads it again and retries.
                if (count == Interlocked.CompareExchange(ref _callCounter, count + 1, count)) {
                    return;
                }
            }
        }

        /// <summary>
        /// Pairs with IncrementCallCounter. Whichever side brings the counter to zero, a call or
        /// Destroy, frees the pointer.
        /// </summary>
        private void DecrementCallCounter() {
            if (Interlocked.Decrement(ref _callCounter) == 0L) {
                FreeRustArcPtr();
            }
        }

        /// <summary>
        /// The counter is held only while the action runs and clones the pointer. For the async
        /// methods the action just starts a native future, so the count drops again before the
        /// future finishes. The clone passed to the action then keeps the native object alive.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2000:Dispose objects before losing scope", Justification="The pointer is manually cloned here so we want to take ownership over it in `func`.")]
        internal void CallWithPointer(Action<IntPtr> action)
        {
            IncrementCallCounter();
            try {
                action(CloneRustArcPtr());
            }
            finally {
                DecrementCallCounter();
            }
        }
        /// <summary>
        /// Same as the Action overload, but returns the function's result, such as a future handle
        /// or a pointer.
        /// </summary>
        internal T CallWithPointer<T>(Func<IntPtr, T> func)
        {
            IncrementCallCounter();
            try {
                return func(CloneRustArcPtr());
            }
            finally {
                DecrementCallCounter();
            }
        }
        
        /// <summary>
        /// Uses the rust_buffer versions of the native poll, complete and free functions, and lifts
        /// the buffer into a CoordinatorState. Errors go to NullCallStatusErrorHandler rather than
        /// a typed error converter.
        /// </summary>
        public async Task<CoordinatorState>GetState() {
            return await _UniFFIAsync.UniffiRustCallAsync(
                this.CallWithPointer(thisPtr =>
                    _UniFFILib.uniffi_xray_backend_coordinator_fn_method_coordinator_get_state(
                        thisPtr
                    )
                ),
                (future, callback, continuation) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_poll_rust_buffer(future, callback, continuation),
                (IntPtr future, ref UniffiRustCallStatus status) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_complete_rust_buffer(future, ref status),
                future => _UniFFILib.ffi_xray_backend_coordinator_rust_future_free_rust_buffer(future),
                // lift the result
                result => FfiConverterTypeCoordinatorState.INSTANCE.Lift(result),
                
                // Error FFI converter
                NullCallStatusErrorHandler.INSTANCE
            );
        }
        /// <summary>
        /// The arguments are lowered inside the lambda, after the counter has been incremented.
        /// Null id and null timeout go through the optional converters. A failure is lifted through
        /// the SendError converter, and a success comes back as raw bytes.
        /// </summary>
        public async Task<byte[]>Send(string? id, string method, byte[] data, TimeSpan? timeout) {
            return await _UniFFIAsync.UniffiRustCallAsync(
                this.CallWithPointer(thisPtr =>
                    _UniFFILib.uniffi_xray_backend_coordinator_fn_method_coordinator_send(
                        thisPtr, 
                        FfiConverterOptionalString.INSTANCE.Lower(id),FfiConverterString.INSTANCE.Lower(method),FfiConverterByteArray.INSTANCE.Lower(data),FfiConverterOptionalDuration.INSTANCE.Lower(timeout)
                    )
                ),
                (future, callback, continuation) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_poll_rust_buffer(future, callback, continuation),
                (IntPtr future, ref UniffiRustCallStatus status) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_complete_rust_buffer(future, ref status),
                future => _UniFFILib.ffi_xray_backend_coordinator_rust_future_free_rust_buffer(future),
                // lift the result
                result => FfiConverterByteArray.INSTANCE.Lift(result),
                
                // Error FFI converter
                FfiConverterTypeSendError.INSTANCE
            );
        }
        /// <summary>
        /// Uses the void versions of poll, complete and free, and passes no lift function because
        /// the method has no result. Failures go through the StartError converter.
        /// </summary>
        public async Task Start() {
            await _UniFFIAsync.UniffiRustCallAsync(
                this.CallWithPointer(thisPtr =>
                    _UniFFILib.uniffi_xray_backend_coordinator_fn_method_coordinator_start(
                        thisPtr
                    )
                ),
                (future, callback, continuation) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_poll_void(future, callback, continuation),
                (IntPtr future, ref UniffiRustCallStatus status) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_complete_void(future, ref status),
                future => _UniFFILib.ffi_xray_backend_coordinator_rust_future_free_void(future),
                
                // Error FFI converter
                FfiConverterTypeStartError.INSTANCE
            );
        }
        /// <summary>
        /// The buffer result is lifted into a TerminationOutcome, and failures go through the
        /// StopError converter.
        /// </summary>
        public async Task<TerminationOutcome>Stop() {
            return await _UniFFIAsync.UniffiRustCallAsync(
                this.CallWithPointer(thisPtr =>
                    _UniFFILib.uniffi_xray_backend_coordinator_fn_method_coordinator_stop(
                        thisPtr
                    )
                ),
                (future, callback, continuation) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_poll_rust_buffer(future, callback, continuation),
                (IntPtr future, ref UniffiRustCallStatus status) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_complete_rust_buffer(future, ref status),
                future => _UniFFILib.ffi_xray_backend_coordinator_rust_future_free_rust_buffer(future),
                // lift the result
                result => FfiConverterTypeTerminationOutcome.INSTANCE.Lift(result),
                
                // Error FFI converter
                FfiConverterTypeStopError.INSTANCE
            );
        }

    }
}
#pragma warning disable 1591

namespace uniffi.xray_backend_coordinator {

    /// <summary>
    /// Passes a Coordinator across the boundary as a bare native pointer.
    /// </summary>
    class FfiConverterTypeCoordinator: FfiConverter<Coordinator, IntPtr> {
        public static FfiConverterTypeCoordinator INSTANCE = new FfiConverterTypeCoordinator();

        public override IntPtr Lower(Coordinator value) {
            // Returns a cloned pointer, so the receiver gets its own reference and the Coordinator
            // keeps the one it owns.
            return value.CallWithPointer(thisPtr => thisPtr);
        }

        public override Coordinator Lift(IntPtr value) {
            // The new Coordinator takes ownership of the given pointer and frees it when its
            // counter reaches zero.
            return new Coordinator(value);
        }

        public override Coordinator Read(BigEndianStream stream) {
            // A pointer inside a buffer is stored as 8 bytes, which matches AllocationSize.
            return Lift(new IntPtr(stream.ReadLong()));
        }

        public override int AllocationSize(Coordinator value) {
            return 8;
        }

        /// <summary>
        /// Writes a cloned pointer, so the buffer's reader becomes its owner.
        /// </summary>
        public override void Write(Coordinator value, BigEndianStream stream) {
            stream.WriteLong(Lower(value).ToInt64());
        }
    }
}namespace uniffi.xray_backend_coordinator {
    // The implementation of EventHandler
    internal class EventHandlerImpl: EventHandler, IDisposable {
        /// <summary>
        /// EventHandlerImpl uses the same ownership scheme as Coordinator: the owned pointer, a
        /// one-time destroy flag, and a call counter starting at 1.
        /// </summary>
        protected IntPtr pointer;
        private int _wasDestroyed = 0;
        private long _callCounter = 1;

        /// <summary>
        /// Takes ownership of an existing native event-handler pointer.
        /// </summary>
        public EventHandlerImpl(IntPtr pointer) {
            this.pointer = pointer;
        }

        /// <summary>
        /// Releases the owning reference if Dispose was never called.
        /// </summary>
        ~EventHandlerImpl() {
            Destroy();
        }

        protected void FreeRustArcPtr() {
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_xray_backend_coordinator_fn_free_eventhandler(pointer, ref _status));
        }

        protected IntPtr CloneRustArcPtr() {
            return _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_xray_backend_coordinator_fn_clone_eventhandler(pointer, ref _status));
        }

        /// <summary>
        /// Drops the owning count once. The last call still running frees the pointer if calls are
        /// active.
        /// </summary>
        public void Destroy()
        {
            if (Interlocked.CompareExchange(ref _wasDestroyed, 1, 0) == 0) {
                if (Interlocked.Decrement(ref _callCounter) == 0) {
                    FreeRustArcPtr();
                }
            }
        }

        public void Dispose()
        {
            Destroy();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Compare-and-swap loop that refuses a counter of 0 (already freed) or long.MaxValue
        /// (would overflow).
        /// </summary>
        private void IncrementCallCounter() {
            while (true) {
                long count = Interlocked.Read(ref _callCounter);
                if (count == 0L) {
                    throw new System.ObjectDisposedException($"'{GetType().Name}' object has already been destroyed");
                }
                if (count == long.MaxValue) {
                    throw new System.OverflowException($"'{GetType().Name}' call counter would overflow");
                }
                if (count == Interlocked.CompareExchange(ref _callCounter, count + 1, count)) {
                    return;
                }
            }
        }

        private void DecrementCallCounter() {
            if (Interlocked.Decrement(ref _callCounter) == 0L) {
                FreeRustArcPtr();
            }
        }

        /// <summary>
        /// Holds the counter while the pointer is cloned and the action runs. The cloned pointer
        /// goes to the native method, which owns it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2000:Dispose objects before losing scope", Justification="The pointer is manually cloned here so we want to take ownership over it in `func`.")]
        internal void CallWithPointer(Action<IntPtr> action)
        {
            IncrementCallCounter();
            try {
                action(CloneRustArcPtr());
            }
            finally {
                DecrementCallCounter();
            }
        }
        internal T CallWithPointer<T>(Func<IntPtr, T> func)
        {
            IncrementCallCounter();
            try {
                return func(CloneRustArcPtr());
            }
            finally {
                DecrementCallCounter();
            }
        }
        
        /// <summary>
        /// Synchronous. The level and message are lowered and passed with the cloned pointer in a
        /// single RustCall, which receives the call status.
        /// </summary>
        public void OnBackendLog(LogLevel level, string message) {
            CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_xray_backend_coordinator_fn_method_eventhandler_on_backend_log(
        thisPtr, 
        FfiConverterTypeLogLevel.INSTANCE.Lower(level),FfiConverterString.INSTANCE.Lower(message), ref _status)
));
        }
        /// <summary>
        /// Passes only the cloned pointer and the status, with no other arguments.
        /// </summary>
        public void OnFailure() {
            CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_xray_backend_coordinator_fn_method_eventhandler_on_failure(
        thisPtr, ref _status)
));
        }
        /// <summary>
        /// Async like the Coordinator methods. The uuid, method, destination and data are lowered,
        /// the result is lifted as bytes, and failures go through the RequestError converter.
        /// </summary>
        public async Task<byte[]>OnRequest(string uuid, string method, InboundRequestDestination destination, byte[] data) {
            return await _UniFFIAsync.UniffiRustCallAsync(
                this.CallWithPointer(thisPtr =>
                    _UniFFILib.uniffi_xray_backend_coordinator_fn_method_eventhandler_on_request(
                        thisPtr, 
                        FfiConverterString.INSTANCE.Lower(uuid),FfiConverterString.INSTANCE.Lower(method),FfiConverterTypeInboundRequestDestination.INSTANCE.Lower(destination),FfiConverterByteArray.INSTANCE.Lower(data)
                    )
                ),
                (future, callback, continuation) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_poll_rust_buffer(future, callback, continuation),
                (IntPtr future, ref UniffiRustCallStatus status) => _UniFFILib.ffi_xray_backend_coordinator_rust_future_complete_rust_buffer(future, ref status),
                future => _UniFFILib.ffi_xray_backend_coordinator_rust_future_free_rust_buffer(future),
                // lift the result
                result => FfiConverterByteArray.INSTANCE.Lift(result),
                
                // Error FFI converter
                FfiConverterTypeRequestError.INSTANCE
            );
        }
        /// <summary>
        /// Synchronous. It returns nothing and lifts no result.
        /// </summary>
        public void OnNotification(string method, byte[] data) {
            CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_xray_backend_coordinator_fn_method_eventhandler_on_notification(
        thisPtr, 
        FfiConverterString.INSTANCE.Lower(method),FfiConverterByteArray.INSTANCE.Lower(data), ref _status)
));
        }
        
    }
}namespace uniffi.xray_backend_coordinator {
    /// <summary>
    /// Three distinct sbyte status codes: 0 for SUCCESS, 1 for ERROR and 2 for UNEXPECTED_ERROR.
    /// </summary>
    internal static class UniffiCallbackResponseStatus {
        public static sbyte SUCCESS = 0;
        public static sbyte ERROR = 1;
        public static sbyte UNEXPECTED_ERROR = 2;
    }

}
#pragma warning restore 1591
