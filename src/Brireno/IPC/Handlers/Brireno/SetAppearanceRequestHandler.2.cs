/*
 * Defines the input that carries the appearance as a plain string.
 */
using System.Text.Json;
using Microsoft.Win32;

namespace Brireno.IPC.Handlers.Brireno;

public static class SetAppearanceRequestHandler
{
    public record Input(string appearance);
}
