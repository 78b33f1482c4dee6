/*
 * Accepts userDefaults.didChange messages with a key and value and returns an already completed
 * task.
 */
namespace Brireno.IPC.Handlers.UserDefaults;

[IPCHandler]
internal class DidChangeRequestHandler : IDidChangeRequestHandler<DidChangeRequestHandler.Input>
{
    public static Task Handle(Input _, Source __)
    {
        return Task.CompletedTask;
    }

    internal sealed record Input(string key, object value);
}
