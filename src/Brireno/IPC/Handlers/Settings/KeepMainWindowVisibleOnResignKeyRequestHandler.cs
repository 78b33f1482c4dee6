using System.Windows;

namespace Brireno.IPC.Handlers.Settings;

using Serilog;
using Utils;

/// <summary>
/// Enabling twice replaces the stored handle without disposing the earlier one; disabling disposes
/// whichever handle was stored last.
/// </summary>
[IPCHandler]
internal class KeepMainWindowVisibleOnResignKeyRequestHandler : IKeepMainWindowVisibleOnResignKeyRequestHandler<
    KeepMainWindowVisibleOnResignKeyRequestHandler.Input>
{
    /// <inheritdoc />
    public static Task Handle(Input input, Source _)
    {
        // Invoke blocks the calling thread until the UI thread has run this, so the task returned
        // below is already finished.
        App.Current.Dispatcher.Invoke(() =>
        {
            if (input.enabled)
            {
                // Keeps the handle alive; dismissal stays paused until it is disposed.
                _onScopeExit = App.Current.BrirenoWindow.PauseDismissal();
            }
            else
            {
                // Disposing a second time, or with no handle yet stored, relies on Dispose
                // tolerating it; the field is not cleared.
                _onScopeExit?.Dispose();
            }
        });

        return Task.CompletedTask;
    }

    /// <summary>
    /// An exit handler to unpause dismissal behaviour when it goes out of scope
    /// </summary>
    /// <remarks>
    /// We need to save this in memory to take control of the
    /// lifetime of this handle. We don't need to read or write from it outside of being set though.
    /// </remarks>
    private static OnScopeExit? _onScopeExit;

    /// <summary>
    /// The expected input structure from the IPC request
    /// </summary>
    internal sealed record Input(bool enabled);
}
