/*
 * Defines the record structs exchanged between Brireno instances and registers them with
 * JsonContext. The serializable types from every partial declaration of JsonContext merge into one
 * generated context.
 */
using Serilog;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Brireno;

public class InterBrirenoPipe
{
    public record struct Message(string protocolVersion, string payload);
    public record struct BringBrirenoToFront(int pid);
    public record struct BrirenoOAuthData(string redirectUrl, string url);
    public record struct BrirenoCliData(string href);
}
[JsonSerializable(typeof(InterBrirenoPipe.BringBrirenoToFront))]
[JsonSerializable(typeof(InterBrirenoPipe.Message))]
[JsonSerializable(typeof(InterBrirenoPipe.BrirenoOAuthData))]
[JsonSerializable(typeof(InterBrirenoPipe.BrirenoCliData))]
internal partial class JsonContext : JsonSerializerContext;
