using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Serilog;

namespace Brireno.Utils;

static class Explorer
{
	static internal string DefaultExplorer => System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows), "explorer.exe");

	/// <summary>
	/// The program a third-party file manager registers as the default verb for folders
	/// (HKCR\Directory\shell), or null when folders open in File Explorer.
	/// </summary>
	static internal string? GetCustomFileExplorer()
	{
		using var shellKey = Registry.ClassesRoot.OpenSubKey(@"Directory\shell");
		if (shellKey?.GetValue(null) is not string verb || string.IsNullOrWhiteSpace(verb) || verb.Equals("none", StringComparison.OrdinalIgnoreCase))
		{
			return null;
		}

		using var commandKey = shellKey.OpenSubKey($@"{verb}\command");
		if (commandKey?.GetValue(null) is not string command || string.IsNullOrWhiteSpace(command))
		{
			return null;
		}

		var executable = GetExecutable(System.Environment.ExpandEnvironmentVariables(command.Trim()));
		if (!System.IO.File.Exists(executable) || System.IO.Path.GetFileName(executable).Equals("explorer.exe", StringComparison.OrdinalIgnoreCase))
		{
			return null;
		}
		return executable;
	}

	/// <summary>
	/// The program of a command line: the quoted part, else everything up to ".exe", else up to the
	/// first space.
	/// </summary>
	static string GetExecutable(string command)
	{
		if (command.StartsWith('"'))
		{
			var end = command.IndexOf('"', 1);
			return end < 0 ? command[1..] : command[1..end];
		}

		var exeEnd = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
		if (exeEnd >= 0)
		{
			return command[..(exeEnd + ".exe".Length)];
		}

		var space = command.IndexOf(' ');
		return space < 0 ? command : command[..space];
	}

	/// <summary>
	/// Opens File Explorer on the folder of the path with the path selected.
	/// </summary>
	static internal void Reveal(string path)
	{
		Process.Start(new ProcessStartInfo(DefaultExplorer) { Arguments = $"/select,\"{path}\"" })?.Dispose();
	}

	/// <summary>
	/// Opens Windows Terminal in the folder (a file's own folder), or the command prompt where
	/// Windows Terminal is not installed.
	/// </summary>
	static internal void OpenInTerminal(string path)
	{
		var directory = Directory.Exists(path) ? path : System.IO.Path.GetDirectoryName(path) ?? path;
		try
		{
			Process.Start(new ProcessStartInfo("wt.exe") { ArgumentList = { "-d", directory } })?.Dispose();
		}
		catch (Win32Exception e)
		{
			Log.Warning(e, "Windows Terminal couldn't be started, opening the command prompt");
			Process.Start(new ProcessStartInfo(System.IO.Path.Combine(System.Environment.SystemDirectory, "cmd.exe")) { WorkingDirectory = directory, UseShellExecute = true })?.Dispose();
		}
	}
}
