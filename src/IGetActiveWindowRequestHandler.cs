/*
 * Binds an output-returning handler to the method name windowManagement.getActiveWindow.
 */
namespace Brireno.IPC.Handlers.WindowManagement;

internal interface IGetActiveWindowRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput>
{
    static string IRequestHandlerOutput<Source, TOutput>.Method() =>
        "windowManagement.getActiveWindow";
}
