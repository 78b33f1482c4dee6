using Brireno.IPC.Handlers.Brireno;

namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class ShowMainWindowRequestHandler : IShowMainWindowRequestHandler<ShowMainWindowRequestHandler.Input>
{
    public static Task Handle(Input input, Source _)
    {
        // The lambda is async, so compact mode is applied only after ShowBrireno completes and the
        // window exists.
        return App.Current.Dispatcher.InvokeAsync(async () =>
        {
            await App.Current.ShowBrireno();

            // A null compactMode leaves the window's current mode unchanged.
            if (input.compactMode.HasValue)
            {
                App.Current.BrirenoWindow.SetCompactModeEnabled(input.compactMode.Value);
            }
        }).Task;
    }

    internal sealed record Input(bool? compactMode);
}
