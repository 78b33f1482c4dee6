/*
 * Defines the Config record, which bundles an executable path, its arguments and environment
 * variables, a PID file path, secrets, optional tracing metadata, several timeouts and restart
 * limits. It also defines the converter that moves a Config to and from a BigEndianStream as a
 * flat sequence of field encodings. Read, AllocationSize and Write visit the twelve fields in the
 * same fixed order. Each field is handed to the shared singleton converter for its type, so the
 * byte layout is simply those encodings placed back to back, with no names or tags between them.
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
using System.Collections.Generic;

/// <summary>
/// Secrets and DistributedTracingMetadata are nested records that are encoded inline by their own
/// converters. tracingMetadata is the only nullable field, and every TimeSpan field goes through
/// FfiConverterDuration.
/// </summary>
record Config(
    string executablePath, string[] args, Dictionary<string, string> envVars, string pidFilePath, Secrets secrets, DistributedTracingMetadata? tracingMetadata, TimeSpan startupTimeout, TimeSpan requestTimeout, TimeSpan shutdownTimeout, TimeSpan startupTimeoutExtension, uint maxRestartAttempt, TimeSpan maxRestartAttemptDuration) {
}

internal class FfiConverterTypeConfig : FfiConverterRustBuffer<Config> {
    public static FfiConverterTypeConfig INSTANCE = new FfiConverterTypeConfig();

    public override Config Read(BigEndianStream stream) {
        // C# evaluates these named arguments in the order they are written, so each converter
        // consumes its bytes in this sequence. Reordering the arguments would change the read
        // order and mis-decode data produced by Write.
        return new Config(
            executablePath: FfiConverterString.INSTANCE.Read(stream),
            args: FfiConverterSequenceString.INSTANCE.Read(stream),
            envVars: FfiConverterDictionaryStringString.INSTANCE.Read(stream),
            pidFilePath: FfiConverterString.INSTANCE.Read(stream),
            secrets: FfiConverterTypeSecrets.INSTANCE.Read(stream),
            tracingMetadata: FfiConverterOptionalTypeDistributedTracingMetadata.INSTANCE.Read(stream),
            startupTimeout: FfiConverterDuration.INSTANCE.Read(stream),
            requestTimeout: FfiConverterDuration.INSTANCE.Read(stream),
            shutdownTimeout: FfiConverterDuration.INSTANCE.Read(stream),
            startupTimeoutExtension: FfiConverterDuration.INSTANCE.Read(stream),
            maxRestartAttempt: FfiConverterUInt32.INSTANCE.Read(stream),
            maxRestartAttemptDuration: FfiConverterDuration.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(Config value) {
        // The total is the sum of each field's size, computed by the same converters that Write
        // uses. A field added to Read and Write must also be added here, or the size will not
        // match the bytes written.
        return
            FfiConverterString.INSTANCE.AllocationSize(value.executablePath) +
            FfiConverterSequenceString.INSTANCE.AllocationSize(value.args) +
            FfiConverterDictionaryStringString.INSTANCE.AllocationSize(value.envVars) +
            FfiConverterString.INSTANCE.AllocationSize(value.pidFilePath) +
            FfiConverterTypeSecrets.INSTANCE.AllocationSize(value.secrets) +
            FfiConverterOptionalTypeDistributedTracingMetadata.INSTANCE.AllocationSize(value.tracingMetadata) +
            FfiConverterDuration.INSTANCE.AllocationSize(value.startupTimeout) +
            FfiConverterDuration.INSTANCE.AllocationSize(value.requestTimeout) +
            FfiConverterDuration.INSTANCE.AllocationSize(value.shutdownTimeout) +
            FfiConverterDuration.INSTANCE.AllocationSize(value.startupTimeoutExtension) +
            FfiConverterUInt32.INSTANCE.AllocationSize(value.maxRestartAttempt) +
            FfiConverterDuration.INSTANCE.AllocationSize(value.maxRestartAttemptDuration);
    }

    public override void Write(Config value, BigEndianStream stream) {
            // The write order must mirror Read exactly, because the stream carries no field names
            // and decoding depends purely on position.
            FfiConverterString.INSTANCE.Write(value.executablePath, stream);
            FfiConverterSequenceString.INSTANCE.Write(value.args, stream);
            FfiConverterDictionaryStringString.INSTANCE.Write(value.envVars, stream);
            FfiConverterString.INSTANCE.Write(value.pidFilePath, stream);
            FfiConverterTypeSecrets.INSTANCE.Write(value.secrets, stream);
            // tracingMetadata goes through the optional converter rather than the plain
            // DistributedTracingMetadata one, matching its nullable type in the record.
            FfiConverterOptionalTypeDistributedTracingMetadata.INSTANCE.Write(value.tracingMetadata, stream);
            FfiConverterDuration.INSTANCE.Write(value.startupTimeout, stream);
            FfiConverterDuration.INSTANCE.Write(value.requestTimeout, stream);
            FfiConverterDuration.INSTANCE.Write(value.shutdownTimeout, stream);
            FfiConverterDuration.INSTANCE.Write(value.startupTimeoutExtension, stream);
            // maxRestartAttempt is the only unsigned integer in the layout. It sits between the
            // last timeout and maxRestartAttemptDuration, and Read expects it in that slot.
            FfiConverterUInt32.INSTANCE.Write(value.maxRestartAttempt, stream);
            FfiConverterDuration.INSTANCE.Write(value.maxRestartAttemptDuration, stream);
    }
}
}
