/*
 * Static contract for sending named requests to web views, where the generic Destination parameter
 * picks which of several targets receives each call.
 */
namespace Brireno.IPC;

using System.Threading.Tasks;

internal interface IWebViewMultiRequestDispatcher<Destination>
{
    internal static abstract Task<TOutput> DispatchWebViewRequest<TInput, TOutput>(Destination destination, string method, TInput input);
    /// <summary>
    /// This overload has no typed reply, so the task only signals completion.
    /// </summary>
    internal static abstract Task DispatchWebViewRequest<TInput>(Destination destination, string method, TInput input);
}
