/*
 * Defines the input pairing a hotkey id with an untyped hotkey object.
 */
namespace Brireno.IPC.Handlers.Hotkey;

public static class UpdateRequestHandler
{
    public record Input(string id, object hotkey);
}
