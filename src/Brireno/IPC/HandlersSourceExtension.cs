using System;
using Brireno.IPC.Handlers;
using Brireno.Utils;

namespace Brireno.IPC;

internal static class HandlersSourceExtension
{
    /// <summary>
    /// Try to get a window for the source. If that window is not created yet, return null.
    /// </summary>
    internal static WebViewWindow? TryGetWindow(this Source source)
    {
        // App window properties must only be read on the UI thread.
        Assert.OnUIThread();

        WebViewWindow? window = source switch
        {
            Source.Main => App.Current.BrirenoWindow,
            Source.Ai => App.Current.AiChatWindow,
            Source.Settings => App.Current.SettingsWindow,
            Source.Welcome => App.Current.WelcomeWindow,
            _ => null
        };

        return window;
    }

    /// <summary>
    /// Try to get a window for the source. If that window is not created yet, exception will be thrown
    /// </summary>
    internal static WebViewWindow GetWindow(this Source source)
    {
        return source.TryGetWindow()
            ?? throw new Exception($"Unable to find window for {source}");
    }
}
