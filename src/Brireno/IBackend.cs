/*
 * Contract for a backend that raises Launched, accepts calls named by a method string with typed
 * input, and can be stopped asynchronously.
 */
namespace Brireno;

using System;
using Serilog;
using Brireno.IPC;
using System.Net.WebSockets;

internal interface IBackend
{
    internal event EventHandler<IBackendLaunchedEventArgs>? Launched;
    /// <summary>
    /// Method names the call and input is the payload; the task yields the typed reply.
    /// </summary>
    internal System.Threading.Tasks.Task<TOutput> Send<TInput, TOutput>(string method, TInput input);
    internal System.Threading.Tasks.Task Send<TInput>(string method, TInput input);
    System.Threading.Tasks.Task Stop();
}
