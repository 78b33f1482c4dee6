/*
 * Answers an IPC query with the uuid and identifying number from
 * NativeContext.GetComputerSystemInfoAsync, copying just those two fields into an Output record.
 */
using System;
using System.Threading.Tasks;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class GetComputerSystemInfoRequestHandler : IGetComputerSystemInfoRequestHandler<GetComputerSystemInfoRequestHandler.Output>
{
    public static async Task<Output?> Handle(Source source)
    {
        var systemInfo = await global::Brireno.NativeContext.GetComputerSystemInfoAsync();

        // A null lookup result becomes a null reply, not an Output with empty fields.
        if (systemInfo is null)
        {
            return null;
        }

        return new Output(uuid: systemInfo.uuid, identifyingNumber: systemInfo.identifyingNumber);
    }

    internal sealed record Output(string uuid, string identifyingNumber);
}
