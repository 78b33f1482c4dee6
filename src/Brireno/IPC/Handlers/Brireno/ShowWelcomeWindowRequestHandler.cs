/*
 * Runs App.Current.ShowWelcome on the application dispatcher and returns that operation's task;
 * the request carries no input.
 */
using Brireno.IPC.Handlers.Brireno;

namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class ShowWelcomeWindowRequestHandler : IShowWelcomeWindowRequestHandler
{
    public static Task Handle(Source _)
    {
        return App.Current.Dispatcher.InvokeAsync(App.Current.ShowWelcome).Task;
    }
}
