/*
 * Binds an output-returning handler to the method name windowManagement.getDesktops.
 */
namespace Brireno.IPC.Handlers.WindowManagement;

internal interface IGetDesktopsRequestHandler<TOutput> : IRequestHandlerOutput<Source, TOutput>
{
    static string IRequestHandlerOutput<Source, TOutput>.Method() => "windowManagement.getDesktops";
}
