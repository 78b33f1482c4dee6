/*
 * Static contract for sending named requests over WebSockets to one of several destinations,
 * chosen through the generic Destination parameter.
 */
namespace Brireno.IPC;

using System.Threading.Tasks;

internal interface IWebSocketMultiRequestDispatcher<Destination>
{
    internal static abstract Task<TOutput> DispatchWebSocketRequest<TInput, TOutput>(Destination destination, string method, TInput input);
    /// <summary>
    /// This overload has no typed reply, so the task only signals completion.
    /// </summary>
    internal static abstract Task DispatchWebSocketRequest<TInput>(Destination destination, string method, TInput input);
}
