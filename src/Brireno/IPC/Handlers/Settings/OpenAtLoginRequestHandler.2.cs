/*
 * Defines the input that carries the open-at-login on or off status.
 */
using Microsoft.Win32;

namespace Brireno.IPC.Handlers.Settings;

partial class OpenAtLoginRequestHandler
{
    public record Input(bool status);
}
