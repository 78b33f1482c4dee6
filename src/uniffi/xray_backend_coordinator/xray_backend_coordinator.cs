/*
 * Defines the values passed across a byte-buffer boundary: a timing record, three enums, four
 * exception families and three optional wrappers, each paired with a converter class. Every
 * converter has one static INSTANCE and three methods that must agree. AllocationSize gives the
 * byte count Write will produce, and Read takes fields back in exactly the order Write emits them.
 * Records are written as their fields in declaration order, enums as a 4-byte ordinal plus one,
 * and exceptions as a 4-byte variant tag starting at 1 followed by any payload. Optionals are
 * written as one presence byte followed by the value, and any unknown enum or exception tag makes
 * Read throw InternalException.
 */
namespace uniffi.xray_backend_coordinator;

using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using SemaphoreSlim = System.Threading.SemaphoreSlim;
using SynchronizationContext = System.Threading.SynchronizationContext;


/// <summary>
/// Timing durations for request processing stages
/// </summary>
internal record TimingDurations (
    string method, 
    double webviewParsingDurationUs, 
    double coordinatorQueueDurationUs, 
    double requestSerializationDurationUs, 
    double requestSendDurationUs, 
    double nodeProcessingDurationUs, 
    double backendProcessingDurationUs, 
    double responseDeserializationDurationUs, 
    double responseSerializationDurationUs, 
    double totalDurationUs, 
    int concurrentRequestsSend, 
    int concurrentRequestsReceive
) {
}

/// <summary>
/// The wire layout for TimingDurations is the method string, then nine doubles in record order,
/// then the two 32-bit counters; Read, AllocationSize and Write each walk that same sequence.
/// </summary>
internal class FfiConverterTypeTimingDurations: FfiConverterRustBuffer<TimingDurations> {
    /// <summary>
    /// Shared instance used by other converters and callers; the class declares no instance fields,
    /// so one object serves every call.
    /// </summary>
    public static FfiConverterTypeTimingDurations INSTANCE = new FfiConverterTypeTimingDurations();

    /// <summary>
    /// C# evaluates named arguments in the order they are written, not in parameter order, so the
    /// order of these lines is the order bytes are consumed; moving a line would shift every later
    /// field.
    /// </summary>
    public override TimingDurations Read(BigEndianStream stream) {
        return new TimingDurations(
            method: FfiConverterString.INSTANCE.Read(stream),
            webviewParsingDurationUs: FfiConverterDouble.INSTANCE.Read(stream),
            coordinatorQueueDurationUs: FfiConverterDouble.INSTANCE.Read(stream),
            requestSerializationDurationUs: FfiConverterDouble.INSTANCE.Read(stream),
            requestSendDurationUs: FfiConverterDouble.INSTANCE.Read(stream),
            nodeProcessingDurationUs: FfiConverterDouble.INSTANCE.Read(stream),
            backendProcessingDurationUs: FfiConverterDouble.INSTANCE.Read(stream),
            responseDeserializationDurationUs: FfiConverterDouble.INSTANCE.Read(stream),
            responseSerializationDurationUs: FfiConverterDouble.INSTANCE.Read(stream),
            totalDurationUs: FfiConverterDouble.INSTANCE.Read(stream),
            concurrentRequestsSend: FfiConverterInt32.INSTANCE.Read(stream),
            concurrentRequestsReceive: FfiConverterInt32.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// The total must equal what Write emits; only the string term varies with the value, since the
    /// other eleven fields use fixed-width converters.
    /// </summary>
    public override int AllocationSize(TimingDurations value) {
        return 
              FfiConverterString.INSTANCE.AllocationSize(value.method)
            + FfiConverterDouble.INSTANCE.AllocationSize(value.webviewParsingDurationUs)
            + FfiConverterDouble.INSTANCE.AllocationSize(value.coordinatorQueueDurationUs)
            + FfiConverterDouble.INSTANCE.AllocationSize(value.requestSerializationDurationUs)
            + FfiConverterDouble.INSTANCE.AllocationSize(value.requestSendDurationUs)
            + FfiConverterDouble.INSTANCE.AllocationSize(value.nodeProcessingDurationUs)
            + FfiConverterDouble.INSTANCE.AllocationSize(value.backendProcessingDurationUs)
            + FfiConverterDouble.INSTANCE.AllocationSize(value.responseDeserializationDurationUs)
            + FfiConverterDouble.INSTANCE.AllocationSize(value.responseSerializationDurationUs)
            + FfiConverterDouble.INSTANCE.AllocationSize(value.totalDurationUs)
            + FfiConverterInt32.INSTANCE.AllocationSize(value.concurrentRequestsSend)
            + FfiConverterInt32.INSTANCE.AllocationSize(value.concurrentRequestsReceive);
    }

    /// <summary>
    /// Must stay in step with Read: a field written out of order would be read back into a
    /// neighbouring property.
    /// </summary>
    public override void Write(TimingDurations value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.method, stream);
            FfiConverterDouble.INSTANCE.Write(value.webviewParsingDurationUs, stream);
            FfiConverterDouble.INSTANCE.Write(value.coordinatorQueueDurationUs, stream);
            FfiConverterDouble.INSTANCE.Write(value.requestSerializationDurationUs, stream);
            FfiConverterDouble.INSTANCE.Write(value.requestSendDurationUs, stream);
            FfiConverterDouble.INSTANCE.Write(value.nodeProcessingDurationUs, stream);
            FfiConverterDouble.INSTANCE.Write(value.backendProcessingDurationUs, stream);
            FfiConverterDouble.INSTANCE.Write(value.responseDeserializationDurationUs, stream);
            FfiConverterDouble.INSTANCE.Write(value.responseSerializationDurationUs, stream);
            FfiConverterDouble.INSTANCE.Write(value.totalDurationUs, stream);
            FfiConverterInt32.INSTANCE.Write(value.concurrentRequestsSend, stream);
            FfiConverterInt32.INSTANCE.Write(value.concurrentRequestsReceive, stream);
    }
}



/// <summary>
/// Coordinator states
/// </summary>
internal enum CoordinatorState {
    
    /// <summary>
    /// Members take the implicit values 0 to 3, but they travel as ordinal plus one, so STOPPED is
    /// sent as 1 and STOPPING as 4.
    /// </summary>
    STOPPED
    ,
    STARTING
    ,
    RUNNING
    ,
    STOPPING
    
}

/// <summary>
/// Converts CoordinatorState to and from a single 4-byte integer, shifted by one.
/// </summary>
internal class FfiConverterTypeCoordinatorState: FfiConverterRustBuffer<CoordinatorState> {
    public static FfiConverterTypeCoordinatorState INSTANCE = new FfiConverterTypeCoordinatorState();

    public override CoordinatorState Read(BigEndianStream stream) {
        // Undoes the plus-one offset that Write applies; a received 0 becomes -1, which the next
        // check rejects.
        var value = stream.ReadInt() - 1;
        // Only results 0 through 3 pass; for example, a received 5 gives 4, which is not a member,
        // so the read throws instead of casting to an undefined value.
        if (!Enum.IsDefined(typeof(CoordinatorState), value)) {
            throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeCoordinatorState.Read()");
        }
        return (CoordinatorState)value;
    }

    public override int AllocationSize(CoordinatorState value) {
        // Every member takes the same 4 bytes, so the size never depends on the value.
        return 4;
    }

    public override void Write(CoordinatorState value, BigEndianStream stream) {
        // Adds one to the ordinal, matching the subtraction in Read; RUNNING (2) is written as 3.
        stream.WriteInt((int)value + 1);
    }
}



/// <summary>
/// The destination for inbound requests from the backend to the web app
/// </summary>
internal enum InboundRequestDestination {
    
    /// <summary>
    /// WEB is ordinal 0 and ODE is 1, sent as 1 and 2 respectively.
    /// </summary>
    WEB
    ,
    ODE
    
}

internal class FfiConverterTypeInboundRequestDestination: FfiConverterRustBuffer<InboundRequestDestination> {
    public static FfiConverterTypeInboundRequestDestination INSTANCE = new FfiConverterTypeInboundRequestDestination();

    public override InboundRequestDestination Read(BigEndianStream stream) {
        // Same offset scheme as the other enum converters: only wire values 1 and 2 are accepted.
        var value = stream.ReadInt() - 1;
        if (!Enum.IsDefined(typeof(InboundRequestDestination), value)) {
            throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeInboundRequestDestination.Read()");
        }
        return (InboundRequestDestination)value;
    }

    public override int AllocationSize(InboundRequestDestination value) {
        return 4;
    }

    public override void Write(InboundRequestDestination value, BigEndianStream stream) {
        stream.WriteInt((int)value + 1);
    }
}



/// <summary>
/// Log level
/// </summary>
internal enum LogLevel {
    
    /// <summary>
    /// Ordinals run from OFF at 0 to TRACE at 5, so on the wire they occupy 1 through 6; TRACE is
    /// sent as 6.
    /// </summary>
    OFF
    ,
    ERROR
    ,
    WARN
    ,
    INFO
    ,
    DEBUG
    ,
    TRACE
    
}

internal class FfiConverterTypeLogLevel: FfiConverterRustBuffer<LogLevel> {
    public static FfiConverterTypeLogLevel INSTANCE = new FfiConverterTypeLogLevel();

    public override LogLevel Read(BigEndianStream stream) {
        // A wire value of 7 becomes 6, which is not defined, so Read throws.
        var value = stream.ReadInt() - 1;
        if (!Enum.IsDefined(typeof(LogLevel), value)) {
            throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeLogLevel.Read()");
        }
        return (LogLevel)value;
    }

    public override int AllocationSize(LogLevel value) {
        return 4;
    }

    public override void Write(LogLevel value, BigEndianStream stream) {
        stream.WriteInt((int)value + 1);
    }
}



/// <summary>
/// Both constructors are private, so only the nested variant classes can derive from this type and
/// the converter's switch can cover every variant.
/// </summary>
internal class RequestException: UniffiException {
    private RequestException() {}
    private RequestException(string Message): base(Message) {}

    public class Other : RequestException {
        public string v1;
        public Other(string v1) : base("@v1=" + v1) {
            this.v1 = v1;
        }
    }
    public class MethodNotImplemented : RequestException {
        public string v1;
        public InboundRequestDestination v2;
        public MethodNotImplemented(string v1, InboundRequestDestination v2) : base("@v1=" + v1 + ", " + "@v2=" + v2) {
            this.v1 = v1;
            this.v2 = v2;
        }
    }
}

/// <summary>
/// Serializes RequestException variants and also implements CallStatusErrorHandler for that type,
/// so the same instance can be supplied wherever such a handler is expected.
/// </summary>
internal class FfiConverterTypeRequestError : FfiConverterRustBuffer<RequestException>, CallStatusErrorHandler<RequestException>
{
    public static FfiConverterTypeRequestError INSTANCE = new FfiConverterTypeRequestError();

    public override RequestException Read(BigEndianStream stream)
    {
        // This tag is not offset like enum ordinals: 1 selects Other and 2 selects
        // MethodNotImplemented.
        var value = stream.ReadInt();
        switch (value)
        {
            case 1: return new RequestException.Other(FfiConverterString.INSTANCE.Read(stream));
            // The payload order is the method string first, then the destination with its own
            // 4-byte shifted tag.
            case 2: return new RequestException.MethodNotImplemented(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterTypeInboundRequestDestination.INSTANCE.Read(stream)
                );
            // An unknown tag throws before any payload bytes are consumed.
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeRequestError.Read()");
        }
    }

    public override int AllocationSize(RequestException value)
    {
        switch (value)
        {
            // Four bytes for the variant tag plus the string payload.
            case RequestException.Other o: return (
                4
                + FfiConverterString.INSTANCE.AllocationSize(o.v1)
            );
            // Tag, string and a fixed 4-byte destination.
            case RequestException.MethodNotImplemented o: return (
                4
                + FfiConverterString.INSTANCE.AllocationSize(o.v1)
                + FfiConverterTypeInboundRequestDestination.INSTANCE.AllocationSize(o.v2)
            );
            // Reached for a null value, because type patterns never match null.
            default: throw new InternalException(
                    $"invalid error value '{value}' in FfiConverterTypeRequestError.AllocationSize()"
                );
        }
    }

    public override void Write(RequestException value, BigEndianStream stream)
    {
        switch (value)
        {
            // The tag numbers written here must match the cases in Read.
            case RequestException.Other o:
                stream.WriteInt(1);
                FfiConverterString.INSTANCE.Write(o.v1, stream);
                break;
            case RequestException.MethodNotImplemented o:
                stream.WriteInt(2);
                FfiConverterString.INSTANCE.Write(o.v1, stream);
                FfiConverterTypeInboundRequestDestination.INSTANCE.Write(o.v2, stream);
                break;
            default: throw new InternalException(
                    $"invalid error value '{value}' in FfiConverterTypeRequestError.Write()"
                );
        }
    }
}


/// <summary>
/// Six variants, and only RequestException carries a payload; inside this class the nested
/// RequestException name hides the outer RequestException type.
/// </summary>
internal class SendException: UniffiException {
    private SendException() {}
    private SendException(string Message): base(Message) {}

    public class Timeout : SendException {
        public Timeout() {}
    }
    public class ProcessTerminated : SendException {
        public ProcessTerminated() {}
    }
    public class FailedToSerialize : SendException {
        public FailedToSerialize() {}
    }
    public class FailedToDeserialize : SendException {
        public FailedToDeserialize() {}
    }
    public class RequestException : SendException {
        public string v1;
        public RequestException(string v1) : base("@v1=" + v1) {
            this.v1 = v1;
        }
    }
    public class InternalCommunicationException : SendException {
        public InternalCommunicationException() {}
    }
}

/// <summary>
/// Error converter for SendException, tags 1 to 6 in the order the variants are declared.
/// </summary>
internal class FfiConverterTypeSendError : FfiConverterRustBuffer<SendException>, CallStatusErrorHandler<SendException>
{
    public static FfiConverterTypeSendError INSTANCE = new FfiConverterTypeSendError();

    /// <summary>
    /// Tags map directly to variants: 1 Timeout, 2 ProcessTerminated, 3 FailedToSerialize, 4
    /// FailedToDeserialize, 5 RequestException, 6 InternalCommunicationException.
    /// </summary>
    public override SendException Read(BigEndianStream stream)
    {
        var value = stream.ReadInt();
        switch (value)
        {
            case 1: return new SendException.Timeout();
            case 2: return new SendException.ProcessTerminated();
            case 3: return new SendException.FailedToSerialize();
            case 4: return new SendException.FailedToDeserialize();
            // The only tag followed by more bytes; every other tag stands alone.
            case 5: return new SendException.RequestException(FfiConverterString.INSTANCE.Read(stream));
            case 6: return new SendException.InternalCommunicationException();
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeSendError.Read()");
        }
    }

    /// <summary>
    /// Every variant except RequestException is exactly the 4-byte tag.
    /// </summary>
    public override int AllocationSize(SendException value)
    {
        switch (value)
        {
            case SendException.Timeout: return 4;
            case SendException.ProcessTerminated: return 4;
            case SendException.FailedToSerialize: return 4;
            case SendException.FailedToDeserialize: return 4;
            case SendException.RequestException o: return (
                4
                + FfiConverterString.INSTANCE.AllocationSize(o.v1)
            );
            case SendException.InternalCommunicationException: return 4;
            default: throw new InternalException(
                    $"invalid error value '{value}' in FfiConverterTypeSendError.AllocationSize()"
                );
        }
    }

    /// <summary>
    /// Tag values mirror Read; a null value falls to the default case and throws.
    /// </summary>
    public override void Write(SendException value, BigEndianStream stream)
    {
        switch (value)
        {
            case SendException.Timeout:
                stream.WriteInt(1);
                break;
            case SendException.ProcessTerminated:
                stream.WriteInt(2);
                break;
            case SendException.FailedToSerialize:
                stream.WriteInt(3);
                break;
            case SendException.FailedToDeserialize:
                stream.WriteInt(4);
                break;
            case SendException.RequestException o:
                stream.WriteInt(5);
                FfiConverterString.INSTANCE.Write(o.v1, stream);
                break;
            case SendException.InternalCommunicationException:
                stream.WriteInt(6);
                break;
            default: throw new InternalException(
                    $"invalid error value '{value}' in FfiConverterTypeSendError.Write()"
                );
        }
    }
}


/// <summary>
/// Four payload-free variants, serialized as tags 1 to 4 in declaration order.
/// </summary>
internal class StartException: UniffiException {
    private StartException() {}
    private StartException(string Message): base(Message) {}

    public class AlreadyRunning : StartException {
        public AlreadyRunning() {}
    }
    public class StopRequested : StartException {
        public StopRequested() {}
    }
    public class Failed : StartException {
        public Failed() {}
    }
    public class InternalCommunicationException : StartException {
        public InternalCommunicationException() {}
    }
}

/// <summary>
/// Error converter for StartException; every encoded value is just a 4-byte tag.
/// </summary>
internal class FfiConverterTypeStartError : FfiConverterRustBuffer<StartException>, CallStatusErrorHandler<StartException>
{
    public static FfiConverterTypeStartError INSTANCE = new FfiConverterTypeStartError();

    /// <summary>
    /// 1 AlreadyRunning, 2 StopRequested, 3 Failed, 4 InternalCommunicationException; anything else
    /// throws.
    /// </summary>
    public override StartException Read(BigEndianStream stream)
    {
        var value = stream.ReadInt();
        switch (value)
        {
            case 1: return new StartException.AlreadyRunning();
            case 2: return new StartException.StopRequested();
            case 3: return new StartException.Failed();
            case 4: return new StartException.InternalCommunicationException();
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeStartError.Read()");
        }
    }

    /// <summary>
    /// All variants are tag-only, so the size is always 4 for a non-null value.
    /// </summary>
    public override int AllocationSize(StartException value)
    {
        switch (value)
        {
            case StartException.AlreadyRunning: return 4;
            case StartException.StopRequested: return 4;
            case StartException.Failed: return 4;
            case StartException.InternalCommunicationException: return 4;
            default: throw new InternalException(
                    $"invalid error value '{value}' in FfiConverterTypeStartError.AllocationSize()"
                );
        }
    }

    /// <summary>
    /// Writes only the tag, matching the numbering in Read.
    /// </summary>
    public override void Write(StartException value, BigEndianStream stream)
    {
        switch (value)
        {
            case StartException.AlreadyRunning:
                stream.WriteInt(1);
                break;
            case StartException.StopRequested:
                stream.WriteInt(2);
                break;
            case StartException.Failed:
                stream.WriteInt(3);
                break;
            case StartException.InternalCommunicationException:
                stream.WriteInt(4);
                break;
            default: throw new InternalException(
                    $"invalid error value '{value}' in FfiConverterTypeStartError.Write()"
                );
        }
    }
}


/// <summary>
/// Three payload-free variants, serialized as tags 1 to 3.
/// </summary>
internal class StopException: UniffiException {
    private StopException() {}
    private StopException(string Message): base(Message) {}

    public class NotRunning : StopException {
        public NotRunning() {}
    }
    public class AlreadyStopping : StopException {
        public AlreadyStopping() {}
    }
    public class InternalCommunicationException : StopException {
        public InternalCommunicationException() {}
    }
}

/// <summary>
/// Error converter for StopException using the same tag-only scheme as StartException.
/// </summary>
internal class FfiConverterTypeStopError : FfiConverterRustBuffer<StopException>, CallStatusErrorHandler<StopException>
{
    public static FfiConverterTypeStopError INSTANCE = new FfiConverterTypeStopError();

    /// <summary>
    /// 1 NotRunning, 2 AlreadyStopping, 3 InternalCommunicationException; any other tag throws.
    /// </summary>
    public override StopException Read(BigEndianStream stream)
    {
        var value = stream.ReadInt();
        switch (value)
        {
            case 1: return new StopException.NotRunning();
            case 2: return new StopException.AlreadyStopping();
            case 3: return new StopException.InternalCommunicationException();
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeStopError.Read()");
        }
    }

    /// <summary>
    /// Each variant occupies the 4-byte tag alone.
    /// </summary>
    public override int AllocationSize(StopException value)
    {
        switch (value)
        {
            case StopException.NotRunning: return 4;
            case StopException.AlreadyStopping: return 4;
            case StopException.InternalCommunicationException: return 4;
            default: throw new InternalException(
                    $"invalid error value '{value}' in FfiConverterTypeStopError.AllocationSize()"
                );
        }
    }

    /// <summary>
    /// Tag numbering here must match Read.
    /// </summary>
    public override void Write(StopException value, BigEndianStream stream)
    {
        switch (value)
        {
            case StopException.NotRunning:
                stream.WriteInt(1);
                break;
            case StopException.AlreadyStopping:
                stream.WriteInt(2);
                break;
            case StopException.InternalCommunicationException:
                stream.WriteInt(3);
                break;
            default: throw new InternalException(
                    $"invalid error value '{value}' in FfiConverterTypeStopError.Write()"
                );
        }
    }
}




/// <summary>
/// A nullable int is written as one presence byte, then the int only when present.
/// </summary>
internal class FfiConverterOptionalInt32: FfiConverterRustBuffer<int?> {
    public static FfiConverterOptionalInt32 INSTANCE = new FfiConverterOptionalInt32();

    public override int? Read(BigEndianStream stream) {
        // Only a 0 byte means null; any other byte value is treated as present and the int is read
        // next.
        if (stream.ReadByte() == (byte)0) {
            return null;
        }
        return FfiConverterInt32.INSTANCE.Read(stream);
    }

    /// <summary>
    /// Null costs one byte; a present value costs that byte plus the int converter's size.
    /// </summary>
    public override int AllocationSize(int? value) {
        if (value == null) {
            return 1;
        } else {
            return 1 + FfiConverterInt32.INSTANCE.AllocationSize((int)value);
        }
    }

    /// <summary>
    /// The flag byte must precede the value, because Read checks it before deciding whether to read
    /// further.
    /// </summary>
    public override void Write(int? value, BigEndianStream stream) {
        if (value == null) {
            stream.WriteByte(0);
        } else {
            stream.WriteByte(1);
            FfiConverterInt32.INSTANCE.Write((int)value, stream);
        }
    }
}

/// <summary>
/// Same flag-then-value layout as the optional int, with a string payload.
/// </summary>
internal class FfiConverterOptionalString: FfiConverterRustBuffer<string?> {
    public static FfiConverterOptionalString INSTANCE = new FfiConverterOptionalString();

    public override string? Read(BigEndianStream stream) {
        // A 0 flag yields null without reading any further bytes.
        if (stream.ReadByte() == (byte)0) {
            return null;
        }
        return FfiConverterString.INSTANCE.Read(stream);
    }

    /// <summary>
    /// One flag byte plus the string's own size when present.
    /// </summary>
    public override int AllocationSize(string? value) {
        if (value == null) {
            return 1;
        } else {
            return 1 + FfiConverterString.INSTANCE.AllocationSize((string)value);
        }
    }

    /// <summary>
    /// Writes 0 for null, otherwise 1 followed by the string encoding.
    /// </summary>
    public override void Write(string? value, BigEndianStream stream) {
        if (value == null) {
            stream.WriteByte(0);
        } else {
            stream.WriteByte(1);
            FfiConverterString.INSTANCE.Write((string)value, stream);
        }
    }
}

/// <summary>
/// A nullable TimeSpan uses the same one-byte flag followed by the duration converter's encoding.
/// </summary>
internal class FfiConverterOptionalDuration: FfiConverterRustBuffer<TimeSpan?> {
    public static FfiConverterOptionalDuration INSTANCE = new FfiConverterOptionalDuration();

    public override TimeSpan? Read(BigEndianStream stream) {
        if (stream.ReadByte() == (byte)0) {
            return null;
        }
        // The duration is read only after a nonzero flag.
        return FfiConverterDuration.INSTANCE.Read(stream);
    }

    /// <summary>
    /// One byte for null; otherwise one plus whatever the duration converter reports.
    /// </summary>
    public override int AllocationSize(TimeSpan? value) {
        if (value == null) {
            return 1;
        } else {
            return 1 + FfiConverterDuration.INSTANCE.AllocationSize((TimeSpan)value);
        }
    }

    public override void Write(TimeSpan? value, BigEndianStream stream) {
        if (value == null) {
            stream.WriteByte(0);
        } else {
            // The flag 1 comes first, then the duration bytes, matching Read.
            stream.WriteByte(1);
            FfiConverterDuration.INSTANCE.Write((TimeSpan)value, stream);
        }
    }
}
