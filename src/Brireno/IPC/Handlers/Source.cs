/*
 * Sender of a request: seven named views, then Backend as the last value.
 */
using Brireno.IPC;

namespace Brireno.IPC.Handlers;

public enum Source
{
    Main,
    Ai,
    Settings,
    Playground,
    Welcome,
    Hud,
    Notes,
    Backend,
}
