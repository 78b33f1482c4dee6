/*
 * Defines the empty request and the response listing applications. Each listed application has an
 * optional icon path, bundle id and path, along with a store app id, a display name and a
 * system-app flag.
 */
using System.IO;
using System.Text.Json;
using Windows.ApplicationModel;
using Windows.Management.Deployment;
using IWshRuntimeLibrary;
using File = System.IO.File;
using Path = System.IO.Path;
using SystemApplication = System.Windows.Application;

namespace Brireno.IPC.Handlers.Applications;

public static class GetAllApplicationsRequestHandler
{
    public record Input;

    public record Output(AppItem[] appItems);

    public record AppItem(string? iconPath, string? bundleId, string storeAppId, string? path, string displayName, bool isSystemApp);
}
