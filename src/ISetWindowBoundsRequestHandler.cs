/*
 * Binds an input-taking handler to the method name windowManagement.setWindowBounds.
 */
namespace Brireno.IPC.Handlers.WindowManagement;

internal interface ISetWindowBoundsRequestHandler<TInput> : IRequestHandlerInput<Source, TInput>
{
    static string IRequestHandlerInput<Source, TInput>.Method() => "windowManagement.setWindowBounds";
}
