/*
 * Names the IPC method "settings.menuBarItem" for an input-only handler, and implementers provide
 * the static Handle that takes TInput and Source.
 */
namespace Brireno.IPC.Handlers.Settings;

internal interface IMenuBarItemRequestHandler<TInput> :
    IRequestHandlerInput<Source, TInput>
{
    /// <inheritdoc />
    static abstract Task IRequestHandlerInput<Source, TInput>.Handle(TInput input, Source source);

    /// <inheritdoc />
    static string IRequestHandlerInput<Source, TInput>.Method() => "settings.menuBarItem";
}
