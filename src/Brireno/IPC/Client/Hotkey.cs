/*
 * Defines IPC shapes for hotkey activation and for a list of hotkeys, each an id with its key
 * binding.
 */
namespace Brireno.IPC.Client;

public partial class Hotkey(NamedPipeClientMachine namedPipeClientMachine)
{
    public record OnActivationInput;

    public record GetAllOutput(GetAllOutput.HotKey[] hotKeys)
    {
        public record HotKey(string id, string keyBinding);
    }
}
