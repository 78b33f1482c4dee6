using System.IO;
using Serilog;

namespace Brireno.Utils;

static class File
{
	/// <summary>
	/// Deletes the file if it is there. A file that cannot be deleted is logged and left in place.
	/// </summary>
	static internal void Remove(string path)
	{
		try
		{
			System.IO.File.Delete(path);
		}
		catch (Exception e)
		{
			Log.Warning(e, "Couldn't remove {Path}", path);
		}
	}

	/// <summary>
	/// Files under <paramref name="directory"/> whose name matches <paramref name="searchPattern"/>
	/// ("*.lnk", "app.exe"), case-insensitively, descending at most <paramref name="maxDepth"/>
	/// folder levels: 0 gives only the folder's own files. Folders that cannot be read are skipped.
	/// </summary>
	static internal IEnumerable<string> EnumerateFilesEx(string directory, string searchPattern, uint maxDepth)
	{
		return Directory.EnumerateFiles(directory, searchPattern, new EnumerationOptions
		{
			RecurseSubdirectories = true,
			MaxRecursionDepth = (int)Math.Min(maxDepth, int.MaxValue),
			IgnoreInaccessible = true,
			MatchCasing = MatchCasing.CaseInsensitive,
			MatchType = MatchType.Simple,
			AttributesToSkip = 0,
		});
	}
}
