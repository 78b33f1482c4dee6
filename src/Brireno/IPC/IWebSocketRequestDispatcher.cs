/*
 * Static contract for sending named requests to a single WebSocket target, either with a typed
 * reply or with completion only.
 */
namespace Brireno.IPC;
using System.Threading.Tasks;

internal interface IWebSocketRequestDispatcher
{
    internal static abstract Task<TOutput> DispatchWebSocketRequest<TInput, TOutput>(string method, TInput input);
    internal static abstract Task DispatchWebSocketRequest<TInput>(string method, TInput input);
}
