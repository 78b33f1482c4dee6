/*
 * Runs a delegate on a dispatcher's thread: directly when the caller already has access, otherwise
 * through a blocking Invoke, with the generic form returning the result.
 */
using System;
using System.Windows.Threading;

namespace Brireno.IPC;

internal static class DispatcherEx
{
    internal static T InvokeIfNeeded<T>(this Dispatcher dispatcher, Func<T> action)
    {
        return dispatcher.CheckAccess() ? action() : dispatcher.Invoke(action);
    }

    internal static void InvokeIfNeeded(this Dispatcher dispatcher, Action action)
    {
        if (dispatcher.CheckAccess())
        {
            action();
        }
        else
        {
            dispatcher.Invoke(action);
        }
    }
}
