/*
 * Defines the output listing apps, reusing the default-application description shape.
 */
namespace Brireno.IPC.Handlers.Applications;

public static class GetTextAppActionsRequestHandler
{
    public record Output(GetDefaultApplicationRequestHandler.Output[] notepadLike);
}
