/*
 * Holds the JSON payload shape for certificate data sent over the named pipe, along with
 * source-generated serialization metadata for it.
 */
using System.Security.Cryptography;
using System.Text.Json;

namespace Brireno.IPC.Client;

public class InteropCertificates(NamedPipeClientMachine namedPipeClientMachine)
{
    public record struct Data(
        string message,
        string publicKey,
        string iv,
        string signature
    );
}

[JsonSerializable(typeof(InteropCertificates.Data))]
internal partial class InteropCertificatesJsonContext : JsonSerializerContext;
