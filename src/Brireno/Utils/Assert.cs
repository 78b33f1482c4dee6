using System.Diagnostics;
using System.Runtime.CompilerServices;
using Serilog;

namespace Brireno.Utils;

static class Assert
{
	/// <summary>
	/// Code that touches windows or UI state must run on the UI thread. A call from another thread is
	/// logged, and stops a debug build.
	/// </summary>
	static internal void OnUIThread([CallerMemberName] string caller = "")
	{
		if (!App.IsOnUIThread)
		{
			Log.Error("{Caller} was called off the UI thread", caller);
			Debug.Fail($"{caller} was called off the UI thread");
		}
	}
}
