/*
 * Answers applications.getAllRunning with the host's list of running applications, returned
 * unchanged and paired with showIndicators always set to true.
 */
using static Brireno.IPC.Client.General;

using Brireno.HostAPI.AppDiscovery;

using Brireno.IPC;

namespace Brireno.IPC.Handlers.Applications;

[IPCHandler]
internal class GetAllRunningApplicationsRequestHandler : IGetAllRunningRequestHandler<GetAllRunningApplicationsRequestHandler.Output>
{
    public static Task<Output> Handle(Source source)
    {
        List<RunningApplicationWithHidden> runningApplicationWithHiddens = App.Current.HostApi.AppDiscoveryService.GetRunningApplications();
        // Task.FromResult means the list is gathered synchronously on the calling thread.
        return Task.FromResult(new Output(runningApplicationWithHiddens, true));
    }

    internal sealed record Output(List<RunningApplicationWithHidden> applications, bool showIndicators);
}
