/*
 * Declares the location.getCurrentLocation contract for handlers that take TInput and
 * asynchronously produce TOutput; implementers supply the static Handle, and the interface
 * supplies Method.
 */
namespace Brireno.IPC.Handlers.Location;

internal interface IGetCurrentLocationRequestHandler<TInput, TOutput> : IRequestHandlerInputOutput<Source, TInput, TOutput>
{
    static abstract Task<TOutput> IRequestHandlerInputOutput<Source, TInput, TOutput>.Handle(TInput input, Source source);

    static string IRequestHandlerInputOutput<Source, TInput, TOutput>.Method()
    {
        return "location.getCurrentLocation";
    }
}
