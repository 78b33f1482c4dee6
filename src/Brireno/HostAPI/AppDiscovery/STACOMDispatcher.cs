using System.Windows.Threading;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Runs COM work (shell links, icon extraction) on a single-threaded apartment: inline when the
/// calling thread is already STA, otherwise on the STA worker App hands over at start.
/// </summary>
internal static class STACOMDispatcher
{
    private static Dispatcher? _dispatcher;

    internal static void Initialize(Dispatcher dispatcher)
    {
        _dispatcher = dispatcher;
    }

    /// <summary>
    /// Blocks until the function has run and returns its result; its exception is rethrown here.
    /// </summary>
    internal static T InvokeOnSTA<T>(Func<T> func)
    {
        if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
        {
            return func();
        }

        if (_dispatcher == null)
        {
            throw new InvalidOperationException("STACOMDispatcher is not initialized");
        }

        return _dispatcher.Invoke(func);
    }
}
