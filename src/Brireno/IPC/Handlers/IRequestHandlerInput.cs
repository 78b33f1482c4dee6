/*
 * Handler contract with static members: Method names the request, and Handle takes typed input
 * plus the struct source and returns no result.
 */
namespace Brireno.IPC.Handlers;

internal interface IRequestHandlerInput<TSource, TInput>
    where TSource: struct
{
    internal static abstract Task Handle(TInput input, TSource source);
    internal static abstract string Method();
}
