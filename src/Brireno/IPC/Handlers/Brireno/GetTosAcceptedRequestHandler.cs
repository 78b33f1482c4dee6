/*
 * Reports whether the terms of service have been accepted, as stored in app data.
 */
namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
internal class GetTosAcceptedRequestHandler : IGetTosAcceptedRequestHandler<bool>
{
    public static Task<bool> Handle(Source _)
    {
        return Task.FromResult(App.Current.Data.HasAcceptedTos());
    }
}
