/*
 * Defines the request, a path plus optional candidate apps, and the apps returned, reusing the
 * default-application output shape.
 */
using System.Collections.Concurrent;

namespace Brireno.IPC.Handlers.Applications;

public static class GetFileAppActionsRequestHandler
{
    public record Input(string path, GetDefaultApplicationRequestHandler.Output[]? possibleApps);
    public record Output(GetDefaultApplicationRequestHandler.Output[] apps);
}
