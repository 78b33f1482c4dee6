namespace Brireno.InterBrirenoPipe;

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
