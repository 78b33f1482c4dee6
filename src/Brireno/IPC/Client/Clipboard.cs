/*
 * Defines the input for adding a clipboard entry, which is carried as raw JSON.
 */
namespace Brireno.IPC.Client;

public partial class Clipboard(NamedPipeClientMachine namedPipeClientMachine)
{
    public record AddInput(JsonElement entry);
}
