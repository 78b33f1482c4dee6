namespace Brireno.InterBrirenoPipe;

/// <summary>
/// Marks the records that may travel over the pipe; Client.SendData and Server.Subscribe take only these.
/// </summary>
interface IInterBrirenoMessage;

/// <summary>
/// Type holds an assembly-qualified name so the receiver can resolve it with Type.GetType; Payload
/// holds the serialized message.
/// </summary>
sealed record Message(
	string Type,
	string Payload
);

sealed record BrirenoDeepLinkData(
    string Link
) : IInterBrirenoMessage;

sealed record BringBrirenoToFront : IInterBrirenoMessage;
