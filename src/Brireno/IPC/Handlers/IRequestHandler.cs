/*
 * Handler contract with static abstract members: Method gives the request name, and Handle
 * receives only the struct source.
 */
namespace Brireno.IPC.Handlers;

internal interface IRequestHandler<TSource>
    where TSource: struct
{
    internal static abstract Task Handle(TSource source);
    internal static abstract string Method();
}
