/*
 * Returns the recently kept log events from logging as an already completed task.
 */
namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class GetRecentLogsRequestHandler : IGetRecentLogsRequestHandler<LogEventData[]>
{
    public static Task<LogEventData[]> Handle(Source _)
    {
        return Task.FromResult(Logging.GetRecentLogs());
    }
}
