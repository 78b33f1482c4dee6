/*
 * Defines the input that carries the hotkey as an untyped object.
 */
namespace Brireno.IPC.Handlers.Hotkey;

public static class UpdateGlobalRequestHandler
{
    public record Input(object hotkey);
}
