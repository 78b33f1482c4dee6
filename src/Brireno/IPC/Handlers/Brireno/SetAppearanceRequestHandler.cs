/*
 * Applies the requested appearance to each active window except the welcome window, on the UI
 * thread, after logging the value. The returned task completes once every window has been updated.
 */
namespace Brireno.IPC.Handlers.Brireno;

using Serilog;
using Utils;

[IPCHandler]
internal class SetAppearanceRequestHandler : ISetAppearanceRequestHandler<SetAppearanceRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        return App.Current.Dispatcher.InvokeAsync(() =>
        {
            Log.Information("SetAppearanceRequestHandler.Handle, appearance={Appearance}", input.appearance);

            foreach (var window in App.Current.ActiveWindows)
            {
                // The welcome window is skipped and keeps its current appearance.
                if (window == App.Current.WelcomeWindow)
                {
                    continue;
                }

                window.Appearance = input.appearance;
            }
        }).Task;
    }

    internal sealed record Input(WebViewWindowAppearance appearance);
}
