/*
 * Checks the uniffi converters for the backend-coordinator types without loading the native
 * library, by writing to and reading from a BigEndianStream over a MemoryStream. RoundTrip checks
 * that AllocationSize matches what Write produced and that Read consumes all of it. Bytes exposes
 * the raw output, so exact byte layouts can be asserted. The tests cover a full Config, optional
 * values, every enum member, all error variants, and the rejection of tags out of range.
 */
using uniffi.xray_backend_coordinator;
using Xunit;

namespace Brireno.Tests;

// Brireno has its own Secrets and DistributedTracingMetadata; these are the bindings' records.
using DistributedTracingMetadata = uniffi.xray_backend_coordinator.DistributedTracingMetadata;
using Secrets = uniffi.xray_backend_coordinator.Secrets;

/// <summary>
/// The values the host exchanges with the backend coordinator, through the committed uniffi
/// converters over a managed BigEndianStream (Lift and Lower need the native library).
/// </summary>
public class UniffiTests
{
    // Writes the value, checks that AllocationSize covers exactly what Write emitted, and reads it
    // back, checking that nothing is left over.
    private static T RoundTrip<T, TFfi>(FfiConverter<T, TFfi> converter, T value)
    {
        var memory = new MemoryStream();
        var stream = new BigEndianStream(memory);
        converter.Write(value, stream);
        Assert.Equal(converter.AllocationSize(value), memory.Length);
        // Write left the MemoryStream at its end, so it must be rewound before Read.
        memory.Position = 0;
        var read = converter.Read(stream);
        Assert.False(stream.HasRemaining());
        return read;
    }

    /// <summary>
    /// Returns only the bytes Write produced, for exact comparison with an expected layout.
    /// </summary>
    private static byte[] Bytes<T, TFfi>(FfiConverter<T, TFfi> converter, T value)
    {
        var memory = new MemoryStream();
        converter.Write(value, new BigEndianStream(memory));
        return memory.ToArray();
    }

    [Fact]
    public void RecordsEnumsAndErrorsSurviveTheWire()
    {
        // The ü in the TZ value makes its UTF-8 length differ from its character count, which the
        // AllocationSize check in RoundTrip would catch.
        var config = new Config(
            "C:\\Program Files\\Brireno\\node.exe",
            ["backend/index.mjs", "--flag"],
            new Dictionary<string, string> { ["TZ"] = "Europe/Zürich", ["NODE_ENV"] = "production" },
            "backend.pid",
            new Secrets("database-key", "signature-secret"),
            new DistributedTracingMetadata("trace-id", "sentry-baggage"),
            TimeSpan.FromMinutes(5),
            TimeSpan.FromSeconds(30),
            TimeSpan.FromSeconds(10),
            TimeSpan.FromMilliseconds(1500),
            3,
            TimeSpan.FromTicks(123_456_789));
        var readConfig = RoundTrip(FfiConverterTypeConfig.INSTANCE, config);
        Assert.Equal(config.executablePath, readConfig.executablePath);
        // The args lists are compared element by element.
        Assert.Equal(config.args, readConfig.args);
        Assert.Equal(config.envVars, readConfig.envVars);
        Assert.Equal(config.pidFilePath, readConfig.pidFilePath);
        Assert.Equal(config.secrets, readConfig.secrets);
        Assert.Equal(config.tracingMetadata, readConfig.tracingMetadata);
        // The tick-valued duration, 123,456,789 ticks, is 12 s plus 345,678,900 ns, so it checks
        // that sub-second precision survives the split into seconds and nanoseconds.
        Assert.Equal(
            new[] { config.startupTimeout, config.requestTimeout, config.shutdownTimeout, config.startupTimeoutExtension, config.maxRestartAttemptDuration },
            new[] { readConfig.startupTimeout, readConfig.requestTimeout, readConfig.shutdownTimeout, readConfig.startupTimeoutExtension, readConfig.maxRestartAttemptDuration });
        Assert.Equal(config.maxRestartAttempt, readConfig.maxRestartAttempt);

        // Absent optional values stay absent, and an empty string stays distinct from none.
        Assert.Null(RoundTrip(FfiConverterTypeConfig.INSTANCE, config with { tracingMetadata = null }).tracingMetadata);
        // A null exit code stays null rather than becoming 0.
        Assert.Equal(new TerminationOutcome(null, true), RoundTrip(FfiConverterTypeTerminationOutcome.INSTANCE, new TerminationOutcome(null, true)));
        Assert.Equal(new TerminationOutcome(-1, false), RoundTrip(FfiConverterTypeTerminationOutcome.INSTANCE, new TerminationOutcome(-1, false)));
        Assert.Null(RoundTrip(FfiConverterOptionalString.INSTANCE, null));
        // An empty string comes back as "", not as null.
        Assert.Equal("", RoundTrip(FfiConverterOptionalString.INSTANCE, ""));
        Assert.Null(RoundTrip(FfiConverterOptionalDuration.INSTANCE, null));
        Assert.Equal(TimeSpan.FromSeconds(15), RoundTrip(FfiConverterOptionalDuration.INSTANCE, TimeSpan.FromSeconds(15)));

        // The wire itself: big-endian, 1-based enum tags, a presence byte before optionals, and a
        // duration as u64 seconds plus u32 nanoseconds.
        Assert.Equal(new byte[] { 0, 0, 0, 1 }, Bytes(FfiConverterTypeLogLevel.INSTANCE, LogLevel.OFF));
        // A presence byte of 1, then -2 as a big-endian i32 (255, 255, 255, 254), then false as 0.
        Assert.Equal(new byte[] { 1, 255, 255, 255, 254, 0 }, Bytes(FfiConverterTypeTerminationOutcome.INSTANCE, new TerminationOutcome(-2, false)));
        // A presence byte of 1, then 1 s as u64, then 500,000,000 ns as u32 (0x1DCD6500), which
        // together make 1500 ms.
        Assert.Equal(new byte[] { 1, 0, 0, 0, 0, 0, 0, 0, 1, 0x1D, 0xCD, 0x65, 0x00 }, Bytes(FfiConverterOptionalDuration.INSTANCE, TimeSpan.FromMilliseconds(1500)));

        // Each enum member round-trips, so a member added later is covered automatically.
        foreach (var level in Enum.GetValues<LogLevel>())
            Assert.Equal(level, RoundTrip(FfiConverterTypeLogLevel.INSTANCE, level));
        foreach (var destination in Enum.GetValues<InboundRequestDestination>())
            Assert.Equal(destination, RoundTrip(FfiConverterTypeInboundRequestDestination.INSTANCE, destination));

        // The request variant carries its message in v1, which must survive the round trip.
        var requestError = Assert.IsType<SendException.RequestException>(
            RoundTrip(FfiConverterTypeSendError.INSTANCE, new SendException.RequestException("backend said no")));
        Assert.Equal("backend said no", requestError.v1);
        // Variants without data must keep their exact type after a round trip.
        SendException[] sendErrors =
        [
            new SendException.Timeout(), new SendException.ProcessTerminated(), new SendException.FailedToSerialize(),
            new SendException.FailedToDeserialize(), new SendException.InternalCommunicationException(),
        ];
        foreach (var error in sendErrors)
            Assert.IsType(error.GetType(), RoundTrip(FfiConverterTypeSendError.INSTANCE, error));
        // The same check for the start errors.
        StartException[] startErrors =
        [
            new StartException.AlreadyRunning(), new StartException.StopRequested(), new StartException.Failed(),
            new StartException.InternalCommunicationException(),
        ];
        foreach (var error in startErrors)
            Assert.IsType(error.GetType(), RoundTrip(FfiConverterTypeStartError.INSTANCE, error));
    }

    [Theory]
    [InlineData(7)]
    public void UnknownTagsAreRejected(int tag)
    {
        // Each read consumes the tag, so every assertion gets a fresh stream.
        BigEndianStream TagStream()
        {
            var stream = new BigEndianStream(new MemoryStream());
            stream.WriteInt(tag);
            // Rewinds after the write so that Read sees the tag.
            stream.Position = 0;
            return stream;
        }

        // Enums travel 1-based (LogLevel 1 to 6) and error variants by tag (SendError 1 to 6).
        var levelError = Assert.Throws<InternalException>(() => FfiConverterTypeLogLevel.INSTANCE.Read(TagStream()));
        // The enum converter reports the tag minus one: tag 7 becomes '6'.
        Assert.Contains($"invalid enum value '{tag - 1}'", levelError.Message);
        var sendError = Assert.Throws<InternalException>(() => FfiConverterTypeSendError.INSTANCE.Read(TagStream()));
        // The error converter reports the raw tag, '7'.
        Assert.Contains($"invalid error value '{tag}'", sendError.Message);
    }
}
