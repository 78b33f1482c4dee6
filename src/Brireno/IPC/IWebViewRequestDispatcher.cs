namespace Brireno.IPC;
using System.Threading.Tasks;

/// <summary>
/// Static contract for sending named requests to a single web view target, either with a typed
/// reply or with completion only.
/// </summary>
internal interface IWebViewRequestDispatcher
{
    internal static abstract Task<TOutput> DispatchWebViewRequest<TInput, TOutput>(string method, TInput input);
    internal static abstract Task DispatchWebViewRequest<TInput>(string method, TInput input);
}
