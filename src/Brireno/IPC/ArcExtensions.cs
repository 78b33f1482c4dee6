/*
 * Maps the two supported extension identifiers to fixed string ids; any other value throws
 * ArgumentOutOfRangeException naming the argument.
 */
using System;
using static Brireno.IPC.Client.Settings;

namespace Brireno.IPC;

internal static class ArcExtensions
{
    internal static string ToExtensionId(this ExtensionIdentifier identifier) => identifier switch
    {
        ExtensionIdentifier.Clipboard => "ray.ext:clipboard-history",
        ExtensionIdentifier.Snippets => "ray.ext:snippets",
        _ => throw new ArgumentOutOfRangeException(nameof(identifier), identifier, null)
    };
}
