/*
 * Maps each of six named identifiers to itself, so the call only validates the value. Anything
 * else, such as an undefined integer cast to the enum, throws with the value in the message.
 */
using System;
using Brireno.Utils;

namespace Brireno.IPC;

internal static class WebViewIdentifierExtension
{
    internal static WebViewIdentifier ToWebViewIdentifier(this WebViewIdentifier identifier)
    {
        return identifier switch
        {
            WebViewIdentifier.Main => WebViewIdentifier.Main,
            WebViewIdentifier.Welcome => WebViewIdentifier.Welcome,
            WebViewIdentifier.Settings => WebViewIdentifier.Settings,
            WebViewIdentifier.Playground => WebViewIdentifier.Playground,
            WebViewIdentifier.Ai => WebViewIdentifier.Ai,
            WebViewIdentifier.Hud => WebViewIdentifier.Hud,
            _ => throw new Exception($"Unsupported {nameof(WebViewIdentifier)} for {identifier}"),
        };
    }
}
