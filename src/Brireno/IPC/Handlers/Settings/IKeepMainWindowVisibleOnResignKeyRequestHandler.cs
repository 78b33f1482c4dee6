/*
 * Ties "settings.keepMainWindowVisibleOnResignKey" to an input-only handler contract, and
 * RequestHandler.FromInput takes its Method() value as the wrapped handler's Method.
 */
namespace Brireno.IPC.Handlers.Settings;

internal interface IKeepMainWindowVisibleOnResignKeyRequestHandler<TInput> :
    IRequestHandlerInput<Source, TInput>
{
    /// <inheritdoc />
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    /// <inheritdoc />
    static string IRequestHandlerInput<Source, TInput>.Method() => "settings.keepMainWindowVisibleOnResignKey";
}
