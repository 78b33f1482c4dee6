/*
 * Defines the output carrying the shortcut string that shows the window.
 */
namespace Brireno.IPC.Client;

public partial class Settings(NamedPipeClientMachine namedPipeClientMachine)
{
    public record GetGeneralSettingsOutput(string showWindowShortcut);
}
