/*
 * Handler contract with static members: Handle takes typed input and the struct source and yields
 * TOutput, and Method gives the request name.
 */
namespace Brireno.IPC.Handlers;

internal interface IRequestHandlerInputOutput<TSource, TInput, TOutput>
    where TSource: struct
{
    internal static abstract Task<TOutput> Handle(TInput input, TSource source);
    internal static abstract string Method();
}
