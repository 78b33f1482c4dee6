/*
 * Defines IPC shapes for starting an OAuth session and for exchanging an authorization code for an
 * access token.
 */
using System.Text.Json;

namespace Brireno.IPC.Client;

partial class OAuth(NamedPipeClientMachine namedPipeClientMachine)
{
    public record InitializeSessionInput;

    public record RequestAccessTokenInput(string authorizationCode);

    public record RequestAccessTokenOutput(string access_token);
}
