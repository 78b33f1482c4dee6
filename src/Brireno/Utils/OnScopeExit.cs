namespace Brireno.Utils;

/// <summary>
/// Runs an action once when disposed, e.g. to undo a pause when the caller's scope ends.
/// </summary>
sealed class OnScopeExit(Action onExit) : IDisposable
{
	/// <summary>
	/// Does nothing when disposed.
	/// </summary>
	static internal readonly OnScopeExit Empty = new(() => { });

	Action? onExit = onExit;

	public void Dispose()
	{
		Interlocked.Exchange(ref onExit, null)?.Invoke();
	}
}
