/*
 * Holds two strings, databaseKey and signatureSecret, in the Secrets record. Its converter encodes
 * them back to back with databaseKey first, and Config embeds the record inline through this
 * converter.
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

record Secrets(
    string databaseKey, string signatureSecret) {
}

internal class FfiConverterTypeSecrets : FfiConverterRustBuffer<Secrets> {
    public static FfiConverterTypeSecrets INSTANCE = new FfiConverterTypeSecrets();

    public override Secrets Read(BigEndianStream stream) {
        // Field order is positional: the stream has no names, so this read order must mirror
        // Write.
        return new Secrets(
            databaseKey: FfiConverterString.INSTANCE.Read(stream),
            signatureSecret: FfiConverterString.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(Secrets value) {
        // The size is the sum of the two string sizes, with nothing added for the record wrapper.
        return
            FfiConverterString.INSTANCE.AllocationSize(value.databaseKey) +
            FfiConverterString.INSTANCE.AllocationSize(value.signatureSecret);
    }

    public override void Write(Secrets value, BigEndianStream stream) {
            // databaseKey goes out first so that Read, which takes the first string as
            // databaseKey, decodes it into the right field.
            FfiConverterString.INSTANCE.Write(value.databaseKey, stream);
            FfiConverterString.INSTANCE.Write(value.signatureSecret, stream);
    }
}
}
