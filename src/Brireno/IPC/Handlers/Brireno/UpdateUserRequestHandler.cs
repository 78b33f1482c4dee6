/*
 * Defines the input that carries the user, which may be null.
 */
namespace Brireno.IPC.Handlers.Brireno;

public static class UpdateUserRequestHandler
{
    public record Input(UserIPC? user);
}
