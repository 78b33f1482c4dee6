/*
 * Task helpers for casting a task's result and for running async work on a WPF dispatcher.
 */
using System.Windows.Threading;

namespace Brireno.Utils;

public static class TaskExtensions
{
	public static Task<TTarget?> TryCastResultTo<TTarget, TSource>(this Task<TSource> task)
		where TTarget : class
	{
		// The continuation reads Result, so a faulted or cancelled source makes the returned task
		// fault. A result of another type becomes null.
		return task.ContinueWith(static t => t.Result as TTarget);
	}

	/// <summary>
	/// InvokeAsync yields a task of a task; Unwrap makes the returned task complete when the async
	/// function's own task does, not when it first yields.
	/// </summary>
	public static Task<T> InvokeAsyncFlatten<T>(
		this Dispatcher dispatcher,
		Func<Task<T>> asyncFunction) =>
		dispatcher.InvokeAsync(asyncFunction)
			.Task.Unwrap();

	public static Task InvokeAsyncFlatten(
		this Dispatcher dispatcher,
		Func<Task> asyncFunction) =>
		dispatcher.InvokeAsync(asyncFunction)
			.Task.Unwrap();
}
