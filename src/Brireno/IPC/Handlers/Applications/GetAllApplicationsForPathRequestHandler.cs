/*
 * Answers the applications.getAllForPath request by choosing the apps that can open a path.
 * Folders get directory-specific apps and other paths get apps associated with their extension.
 * Each app is flattened into a name, an executable path and an id string for the reply.
 */
using System.IO;
using Brireno.HostAPI.AppDiscovery;

using Brireno.IPC;

namespace Brireno.IPC.Handlers.Applications;

[IPCHandler]
internal class GetAllApplicationsForPathRequestHandler : IGetAllForPathRequestHandler<GetAllApplicationsForPathRequestHandler.Input, GetAllApplicationsForPathRequestHandler.Output>
{
    public static Task<Output> Handle(Input input, Source source)
    {
        IEnumerable<CollectedApplication> collectedApps = Array.Empty<CollectedApplication>();

        if (string.IsNullOrEmpty(input.path)) {
            collectedApps = Array.Empty<CollectedApplication>();
        } else if (Directory.Exists(input.path)) {
            collectedApps = FileAssociations.GetApplicationsForDirectory(input.path);
        } else {
            // A path that is neither an existing directory nor has an extension, e.g. "C:\notes",
            // leaves the list empty.
            string extension = Path.GetExtension(input.path);

            if (!string.IsNullOrEmpty(extension)) {
                collectedApps = FileAssociations.GetAssociatedApplications(extension);
            }
        }

        return Task.FromResult(new Output(collectedApps.Select((CollectedApplication application) => {
            // A missing executable path becomes "", so every item carries a non-null path.
            return new AppItem(application.DisplayName, application.AbsoluteExecutablePath ?? "", application.Id.IndexPath);
        }).ToList()));
    }

    internal sealed record Input(string path);
    internal sealed record Output(List<AppItem> value);

    internal sealed record AppItem(string name, string path, string windowsAppId);
}
