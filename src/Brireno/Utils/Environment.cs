using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Brireno.Utils;

static class Environment
{
	const string CurrentVersionKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";

	/// <summary>
	/// Windows 11 is version 10.0 too; it starts at build 22000.
	/// </summary>
	static internal bool IsWindows10 => System.Environment.OSVersion.Version.Build < 22000;

	/// <summary>
	/// The edition's product name, e.g. "Windows 11 Pro". Windows 11 still stores "Windows 10 …"
	/// there, so the name is corrected from the build number. Null if it can't be read.
	/// </summary>
	static internal string? OsName
	{
		get
		{
			var productName = Registry.GetValue(CurrentVersionKey, "ProductName", null) as string;
			return IsWindows10 ? productName : productName?.Replace("Windows 10", "Windows 11");
		}
	}

	/// <summary>
	/// "arm64" or "x64", named as App.Arch names the process architecture.
	/// </summary>
	static internal string OsArch => RuntimeInformation.OSArchitecture == Architecture.Arm64 ? "arm64" : "x64";

	/// <summary>
	/// For the log, e.g. "Windows 11 Pro 23H2 (10.0.22631.4037) arm64".
	/// </summary>
	static internal string FullOsInfo
	{
		get
		{
			var displayVersion = Registry.GetValue(CurrentVersionKey, "DisplayVersion", null) as string;
			var ubr = Registry.GetValue(CurrentVersionKey, "UBR", null);
			var version = System.Environment.OSVersion.Version;
			return $"{OsName} {displayVersion} ({version.Major}.{version.Minor}.{version.Build}.{ubr}) {OsArch}";
		}
	}
}
