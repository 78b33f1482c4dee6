/*
 * Polls the file system every 100 ms until a file appears or the timeout passes.
 */
namespace Brireno.Utils;

static class Watch
{
	public static async Task<int> AwaitPortFile(string path, TimeSpan timeout)
	{
		DateTime startTime = DateTime.UtcNow;

		while (DateTime.UtcNow - startTime < timeout)
		{
			if (System.IO.File.Exists(path))
			{
				try
				{
					// Missing, partial or non-numeric content, or a port of zero or below, is
					// ignored and polled again. After the timeout, an IOException is thrown.
					var maybePort = int.Parse(await System.IO.File.ReadAllTextAsync(path));
					if (maybePort > 0)
					{
						return maybePort;
					}
				}
				catch { }
			}
			await Task.Delay(100);
		}

		throw new System.IO.IOException("Port file wasn't detected after timeout");
	}

	public static async Task<bool> AwaitFileAsync(string path, TimeSpan timeout)
	{
		DateTime startTime = DateTime.UtcNow;

		while (DateTime.UtcNow - startTime < timeout)
		{
			if (System.IO.File.Exists(path))
			{
				return true;
			}
			await Task.Delay(100);
		}
		// Unlike AwaitPortFile, a timeout here returns false rather than throwing.
		return false;
	}
}
