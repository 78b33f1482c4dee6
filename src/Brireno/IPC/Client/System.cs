/*
 * Defines the input that carries a CLI deeplink href.
 */
namespace Brireno.IPC.Client;

public partial class System(NamedPipeClientMachine namedPipeClientMachine)
{
    public record HandleCliDeeplinkInput(string href);
}
