/*
 * Defines the input that names the id of the hotkey to remove.
 */
namespace Brireno.IPC.Handlers.Hotkey;

public static class RemoveRequestHandler
{
    public record Input(string id);
}
