/*
 * Handler contract whose static Handle takes only the struct source and yields TOutput, and whose
 * Method supplies the request name.
 */
namespace Brireno.IPC.Handlers;

internal interface IRequestHandlerOutput<TSource, TOutput>
    where TSource: struct
{
    internal static abstract Task<TOutput> Handle(TSource source);
    internal static abstract string Method();
}
