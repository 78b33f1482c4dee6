using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace Brireno.Utils;

static class Msix
{
	const int ERROR_INSUFFICIENT_BUFFER = 122;

	[DllImport("kernel32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
	static extern int GetCurrentPackageFullName(ref uint packageFullNameLength, char[]? packageFullName);

	/// <summary>
	/// Full name of the package this process runs in, e.g. "Brireno.Brireno_1.2.3.0_x64__qypenmj9wpt2a",
	/// or null for an unpackaged run. Read once; needs nothing set up first.
	/// </summary>
	static internal readonly string? CurrentBrirenoPackageFullName = ReadCurrentPackageFullName();

	static internal bool IsPackaged => CurrentBrirenoPackageFullName != null;

	static string? ReadCurrentPackageFullName()
	{
		try
		{
			uint length = 0;
			var result = GetCurrentPackageFullName(ref length, null);
			// APPMODEL_ERROR_NO_PACKAGE when the process has no package identity.
			if (result != ERROR_INSUFFICIENT_BUFFER)
			{
				return null;
			}

			var buffer = new char[length];
			result = GetCurrentPackageFullName(ref length, buffer);
			return result == 0 ? new string(buffer, 0, (int)length - 1) : null;
		}
		catch (Exception e) when (e is DllNotFoundException or EntryPointNotFoundException)
		{
			// No package identity API on this system, so there is no package.
			return null;
		}
	}

	/// <summary>
	/// A packaged app started by Windows (startup task, protocol) gets System32 as its working
	/// directory; relative paths such as "frontend/…" and "backend/index.mjs" are resolved beside
	/// the executable.
	/// </summary>
	static internal void FixupWorkingDirectory()
	{
		System.Environment.CurrentDirectory = AppContext.BaseDirectory;
	}

	/// <summary>
	/// Package family name ("Name_PublisherId") of an .msix or .msixbundle file, read from its
	/// manifest. Throws if the file is no package.
	/// </summary>
	static internal string GetPackageFamilyName(string msixPath)
	{
		using var archive = ZipFile.OpenRead(msixPath);
		var manifestEntry = archive.GetEntry("AppxManifest.xml") ?? archive.GetEntry("AppxMetadata/AppxBundleManifest.xml")
			?? throw new InvalidDataException($"{msixPath} has no package manifest");

		using var manifestStream = manifestEntry.Open();
		var identity = XDocument.Load(manifestStream).Root?.Elements().FirstOrDefault(element => element.Name.LocalName == "Identity")
			?? throw new InvalidDataException($"{msixPath} has no package identity");

		var name = identity.Attribute("Name")?.Value ?? throw new InvalidDataException($"{msixPath} has no package name");
		var publisher = identity.Attribute("Publisher")?.Value ?? throw new InvalidDataException($"{msixPath} has no package publisher");
		return $"{name}_{GetPublisherId(publisher)}";
	}

	/// <summary>
	/// The publisher id of a family name: the first 8 bytes of the SHA-256 of the UTF-16LE publisher
	/// name, written as 13 base-32 digits (Crockford's alphabet, lower case).
	/// </summary>
	static string GetPublisherId(string publisher)
	{
		const string digits = "0123456789abcdefghjkmnpqrstvwxyz";
		var hash = SHA256.HashData(Encoding.Unicode.GetBytes(publisher));
		var bits = System.Buffers.Binary.BinaryPrimitives.ReadUInt64BigEndian(hash);

		var id = new StringBuilder(13);
		// 64 bits padded with one zero bit to 65, taken 5 at a time from the top.
		for (var shift = 59; shift >= -1; shift -= 5)
		{
			var digit = shift >= 0 ? (bits >> shift) & 0x1F : (bits << 1) & 0x1F;
			id.Append(digits[(int)digit]);
		}
		return id.ToString();
	}
}
