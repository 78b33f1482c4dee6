/*
 * Defines the input that carries the menu bar item's on or off status.
 */
namespace Brireno.IPC.Handlers.Settings;

public static class MenuBarItemRequestHandler
{
    public record Input(bool status);
}
