/*
 * Finds the executable path of a process, returning null on any failure instead of throwing. The
 * Process overload tries MainModule first, which can throw for processes the caller may not
 * inspect. It then falls back to QueryFullProcessImageName with limited-query access. The id
 * overload uses only that fallback.
 */
using Microsoft.Win32.SafeHandles;
using System.Diagnostics;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.System.ProcessStatus;
using Windows.Win32.System.Threading;

namespace Brireno.Utils;

static class ProcessExtensions
{
	public static string? GetFullPath(this Process process)
	{
		try
		{
			try
			{
				if (process.MainModule?.FileName is not null)
				{
					return process.MainModule.FileName;
				}
			}
			catch
			{
			}

			// ownsHandle is true, so the using closes the handle. A failed OpenProcess gives an
			// invalid handle, and the method returns null.
			using var processHandle = new SafeProcessHandle(new(PInvoke.OpenProcess(PROCESS_ACCESS_RIGHTS.PROCESS_QUERY_LIMITED_INFORMATION, false, (uint)process.Id)), true);
			if (!processHandle.IsInvalid)
			{
				// The buffer holds MAX_PATH characters, and a longer image path makes the query
				// fail, giving null. On success, ToStringUpToNull trims the text at the
				// terminator.
				var capacity = PInvoke.MAX_PATH;
				Span<char> buffer = stackalloc char[(int)capacity];
				if (PInvoke.QueryFullProcessImageName(processHandle, PROCESS_NAME_FORMAT.PROCESS_NAME_WIN32, buffer, ref capacity))
				{
					return buffer.ToStringUpToNull();
				}
			}
		}
		catch (Exception)
		{
			return null;
		}
		return null;
	}

	public static string? GetFullPath(uint processId)
	{
		try
		{
			using var processHandle = new SafeProcessHandle(new(PInvoke.OpenProcess(PROCESS_ACCESS_RIGHTS.PROCESS_QUERY_LIMITED_INFORMATION, false, processId)), true);
			if (!processHandle.IsInvalid)
			{
				var capacity = PInvoke.MAX_PATH;
				var moduleBaseName = new Span<char>(new char[capacity]);
				if (PInvoke.QueryFullProcessImageName(processHandle, PROCESS_NAME_FORMAT.PROCESS_NAME_WIN32, moduleBaseName, ref capacity))
				{
					return moduleBaseName.ToStringUpToNull();
				}
			}
		}
		catch (Exception)
		{
			return null;
		}
		return null;
	}
}
