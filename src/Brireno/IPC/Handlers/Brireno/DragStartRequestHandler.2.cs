/*
 * Defines an empty input record for starting a drag.
 */
namespace Brireno.IPC.Handlers.Brireno;

public static class DragStartRequestHandler
{
    public record Input;
}
