using System;
using Brireno.Utils;

namespace Brireno.IPC;

internal static class WebViewDestinationExtension
{
    /// <summary>
    /// Try to get a window for the destination. If that window is not created yet, return null.
    /// </summary>
    internal static WebViewWindow? TryGetWindow(this WebViewIdentifier identifier)
    {
        // Window properties on App.Current must only be read on the UI thread.
        Assert.OnUIThread();

        WebViewWindow? window = identifier switch
        {
            WebViewIdentifier.Main => App.Current.BrirenoWindow,
            WebViewIdentifier.Ai => App.Current.AiChatWindow,
            WebViewIdentifier.Settings => App.Current.SettingsWindow,
            WebViewIdentifier.Welcome => App.Current.WelcomeWindow,
            _ => null
        };

        return window;
    }

    /// <summary>
    /// Try to get a window for the destination. If that window is not created yet, exception will be thrown
    /// </summary>
    internal static WebViewWindow GetWindow(this WebViewIdentifier identifier)
    {
        return identifier.TryGetWindow()
               ?? throw new Exception($"Unable to find window for {identifier}");
    }
}
