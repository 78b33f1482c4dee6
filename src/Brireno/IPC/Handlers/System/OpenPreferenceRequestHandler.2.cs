/*
 * Defines the input that names the preference pane to open.
 */
namespace Brireno.IPC.Handlers.System;

public static class OpenPreferenceRequestHandler
{
    public record Input(string pane);
}
