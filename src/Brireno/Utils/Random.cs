/*
 * Builds random strings from a fixed alphabet using the cryptographic RandomNumberGenerator.
 */
using System.Security.Cryptography;

namespace Brireno.Utils;

static class Random
{
	internal enum SymbolType
	{
		AlphaNumeric,
		Symbols,
		Both,
	}

	const string alphaNumeric = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
	const string symbols = @"!@#$%^&*()_+-=[]{}|;:,.<>?";

	/// <summary>
	/// Defaults to 32 characters drawn from 62 alphanumerics plus 26 symbols, 88 in all. A length
	/// of 0 gives an empty string.
	/// </summary>
	internal static string String(SymbolType symbolType = SymbolType.Both, int length = 32)
	{
		string chars = symbolType switch
		{
			SymbolType.AlphaNumeric => alphaNumeric,
			SymbolType.Symbols => symbols,
			SymbolType.Both => alphaNumeric + symbols,
			_ => throw new ArgumentOutOfRangeException(nameof(symbolType)),
		};
		return RandomNumberGenerator.GetString(chars, length);
	}
}
