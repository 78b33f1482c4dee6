/*
 * Turns fixed-size char buffers, such as those filled by native calls, into strings that stop at
 * the first null character, or at the end of the buffer if there is none.
 */
using System.Globalization;

namespace Brireno.Utils;

public static class SpanStringUtils
{
	public static string ToStringUpToNull(this Span<char> span)
	{
		int nullTerminatorIndex = span.IndexOf('\0');
		if (nullTerminatorIndex == -1)
		{
			nullTerminatorIndex = span.Length;
		}
		var slice = span[..nullTerminatorIndex];
		return new string(slice);
	}

	public static string ToStringUpToNull(this ReadOnlySpan<char> span)
	{
		int nullTerminatorIndex = span.IndexOf('\0');
		if (nullTerminatorIndex == -1)
		{
			nullTerminatorIndex = span.Length;
		}
		var slice = span[..nullTerminatorIndex];
		return new string(slice);
	}

	public static string ToStringUpToNull(this ReadOnlySpan<char> span, bool clean)
	{
		if (!clean)
		{
			return ToStringUpToNull(span);
		}

		var chars = new List<char>();
		foreach (var ch in span)
		{
			if (ch == '\0')
			{
				break;
			}

			if (char.GetUnicodeCategory(ch) != UnicodeCategory.Format)
			{
				chars.Add(ch);
			}
		}

		return new string([.. chars]);
	}
}
