using Brireno.HostAPI.AppDiscovery;
using Serilog;
using System.IO;

namespace Brireno.IPC.Handlers.Applications;

[IPCHandler]
internal class GetAllApplicationsRequestHandler : IGetAllRequestHandler<
    GetAllApplicationsRequestHandler.Input, 
    GetAllApplicationsRequestHandler.Output>
{
    internal sealed record Input(string? path);
    internal sealed record Output(List<AppItem> value);
    internal sealed record AppItem(string name, string path, string windowsAppId);
    
    public static Task<Output> Handle(Input input, Source source)
    {
        // If there was no path given, return all applications on the machine
        var applicationNodes = (IEnumerable<CollectedApplication>)Array.Empty<CollectedApplication>();
        // Null or empty path lists every discovered application.
        if (string.IsNullOrEmpty(input.path))
        {
            applicationNodes = App.Current.HostApi.AppDiscoveryService.GetAllApplications();
        }
        else
        {
            // Otherwise, return applications associated with the file extension.

            // Get the extension of the file path provided
            var fileExtension = Path.GetExtension(input.path);
            // A path without extension, such as "README", yields an empty list rather than all
            // applications.
            if (!string.IsNullOrEmpty(fileExtension))
            {
                // Get the list of applications associated with the file extension
                applicationNodes = FileAssociations.GetAssociatedApplications(fileExtension);
            }
        }

        // Missing executable paths become "" so the reply never holds null paths.
        return Task.FromResult(new Output(applicationNodes.Select(application => new AppItem(
            application.DisplayName,
            application.AbsoluteExecutablePath ?? "",
            application.Id.IndexPath
        )).ToList()));
    }
}
