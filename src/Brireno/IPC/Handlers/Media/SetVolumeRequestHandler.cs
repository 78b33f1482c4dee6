/*
 * Defines the volume input as a value-type record holding one double.
 */
namespace Brireno.IPC.Handlers.Media;

public class SetVolumeRequestHandler
{
    public record struct Input(double value);
}
