/*
 * Spawns a confetti effect of the requested type over a native window. On the UI thread it picks
 * the welcome window if it is effectively visible, otherwise the main window, and gets its Win32
 * handle. That handle, or 0 when no window exists, goes to the native context.
 */
using System.Windows.Interop;

namespace Brireno.IPC.Handlers.Brireno;

using Utils;

[IPCHandler]
internal class ConfettiRequestHandler : IConfettiRequestHandler<ConfettiRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        var ctx = App.Current.NativeContext;
        nint handle = App.Current.Dispatcher.Invoke(() =>
        {
            WebViewWindow? window = null;

            // Prefer welcome window if visible, otherwise main window
            if (App.Current.WelcomeWindow is { IsEffectivelyVisible: true })
            {
                window = App.Current.WelcomeWindow;
            }
            else
            {
                window = App.Current.BrirenoWindow;
            }

            if (window is null)
            {
                return 0;
            }

            // EnsureHandle creates the Win32 window if needed, so a handle exists even before the
            // window is shown.
            return new WindowInteropHelper(window).EnsureHandle();
        });

        if (ctx is not null)
        {
            ctx.SpawnConfetti(input.type, handle);
        }

        return Task.CompletedTask;
    }

    internal sealed record Input(string type);
}
