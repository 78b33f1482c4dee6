/*
 * Defines the request by path and the app description returned for it, where only displayName is
 * non-nullable.
 */
using System.Security;
using Microsoft.Win32;

namespace Brireno.IPC.Handlers.Applications;

public class GetDefaultApplicationRequestHandler
{
    public record Input(string path);

    public record Output(string? iconPath, string? bundleId, string? path, string displayName);
}
