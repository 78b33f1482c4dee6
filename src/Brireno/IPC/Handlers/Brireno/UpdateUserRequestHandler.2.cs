/*
 * Sets the app's authorization flag from the brireno.updateUser payload, on the UI dispatcher
 * thread.
 */
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using Brireno.InteropGen;

namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class UpdateUserRequestHandler : IUpdateUserRequestHandler<UpdateUserRequestHandler.Input>
{
    internal sealed record Input(object? user);
    
    public static Task Handle(Input input, Source _) => App.Current.Dispatcher.InvokeAsync(() =>
    {
        // Any non-null user object counts as authorized.
        App.Current.IsAuthorized = input.user != null;
    }).Task;
}
