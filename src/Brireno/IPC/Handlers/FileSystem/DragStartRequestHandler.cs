/*
 * Defines the drag input as a list of items, each a type string with a content string.
 */
namespace Brireno.IPC.Handlers.FileSystem;

public class DragStartRequestHandler
{
    public record Input(DragItem[] items);

    public record DragItem(string type, string content);
}
