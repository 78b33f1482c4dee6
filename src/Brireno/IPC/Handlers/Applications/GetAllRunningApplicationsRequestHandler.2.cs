/*
 * Defines the response listing running applications. Each item uses init-only properties:
 * displayName and windowHandle are required, so any object initializer that leaves them out fails
 * to compile, while the rest may stay null.
 */
using System.Windows.Interop;
using System.Windows;
using System.Windows.Automation;

namespace Brireno.IPC.Handlers.Applications;

public static class GetAllRunningApplicationsRequestHandler
{
    public record Output(Output.AppItem[] appItems)
    {
        public record AppItem
        {
            public string? iconPath { get; init; }
            public string? bundleId { get; init; }
            public string? storeAppId { get; init; }
            public string? path { get; init; }
            public required string displayName { get; init; }
            public required int windowHandle { get; init; }
        }
    }
}
