/*
 * Defines the output listing selected items, each a type string with its content string.
 */
using System.Runtime.InteropServices.ComTypes;
using System.Web;
using System.Windows.Automation;
using Application = System.Windows.Application;

namespace Brireno.IPC.Handlers.FileSystem;

public class GetSelectedItemsRequestHandler
{
    public record Output(Item[] items);

    public record Item(string type, string content);
}
