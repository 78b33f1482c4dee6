/*
 * Binds an output-returning handler to the method name windowManagement.getWindowsOnActiveDesktop,
 * through a static Method implementation.
 */
namespace Brireno.IPC.Handlers.WindowManagement;

internal interface IGetWindowsOnActiveDesktopRequestHandler<TOutput> : IRequestHandlerOutput<
    Source, TOutput>
{
    static string IRequestHandlerOutput<Source, TOutput>.Method() =>
        "windowManagement.getWindowsOnActiveDesktop";
}
