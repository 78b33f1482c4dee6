/*
 * Small path string helpers: quoting for command lines, backslash-to-slash conversion, and turning
 * a local file URI into a path.
 */
using System.Diagnostics.CodeAnalysis;

namespace Brireno.Utils;

static class Path
{
	static internal string QuotedIfNeeded(string path)
	{
		if (!path.Contains(' '))
		{
			return path;
		}
		return $"\"{path}\"";
	}

	static internal string ToUnixStyle(string path) => path.Replace(@"\", "/");

	public static bool TryConvertFileUriToPath(string input, [NotNullWhen(true)] out string? path, [NotNullWhen(true)] out string? scheme)
	{
		path = null;
		scheme = null;
		if (!Uri.TryCreate(input, UriKind.Absolute, out var uri))
		{
			return false;
		}

		scheme = uri.Scheme;

		// Rejects non-file schemes, UNC shares and unrooted paths. Scheme is already set, so false
		// with a non-null scheme means a valid URI of another kind, such as an https link.
		if (!uri.IsFile || uri.IsUnc || !System.IO.Path.IsPathRooted(uri.LocalPath))
		{
			return false;
		}

		path = uri.LocalPath;
		return true;
	}
}
