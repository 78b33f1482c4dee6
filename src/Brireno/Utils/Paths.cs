/*
 * Computes and holds the application's well-known file and folder locations. Initialize must run
 * before any property is read, because they all start as null. CreateRequired then creates the
 * data, log and node folders. If that fails, it shows a message box and ends the process with exit
 * code 1. Frontend HTML and backend script paths resolve against the current directory: next to
 * the package contents when packaged, otherwise six directories up into an assets folder.
 */
using System.Windows;
using System.IO;
using Serilog;

namespace Brireno.Utils;

static class Paths
{
	/// <summary>
	/// Resolved under the system directory rather than looked up on PATH.
	/// </summary>
	static internal string PowerShell => System.IO.Path.Combine(System.Environment.SystemDirectory, "WindowsPowerShell\\v1.0\\powershell.exe");

	static string FrontendWindowPath(string name)
	{
		if (!Msix.IsPackaged)
		{
			// GetFullPath resolves against the current working directory, so this result depends
			// on where the process was started.
			return System.IO.Path.GetFullPath($"../../../../../../assets/frontend/{name}.html");
		}

		return System.IO.Path.GetFullPath($"frontend/{name}.html");
	}

	static internal string FrontendMainWindow { get; private set; } = null!;
	static internal string FrontendAiChatWindow { get; private set; } = null!;
	static internal string FrontendSettingsWindow { get; private set; } = null!;
	static internal string FrontendWelcomeWindow { get; private set; } = null!;

	static internal string NodeRootScript { get; private set; } = null!;

	static internal string NodeSupport { get; private set; } = null!;

	static internal string BrirenoAppData { get; private set; } = null!;

	static internal string BrirenoLogs { get; private set; } = null!;

	static internal string UpdateLogfile { get; private set; } = null!;

	static internal void Initialize()
	{
		FrontendMainWindow = FrontendWindowPath("main-window");
		FrontendAiChatWindow = FrontendWindowPath("ai-chat-window");
		FrontendSettingsWindow = FrontendWindowPath("settings-window");
		FrontendWelcomeWindow = FrontendWindowPath("welcome-window");

		var localApplicationData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);

		NodeRootScript = Msix.IsPackaged ? System.IO.Path.GetFullPath("backend/index.mjs") : System.IO.Path.GetFullPath("../../../../../../assets/backend/index.mjs");

		BrirenoAppData = System.IO.Path.Combine(localApplicationData, "Brireno");
		// Non-production flavours get their own folder, for example "Brireno-Beta", so their data
		// and logs stay apart from production.
		if (Flavour.Current != FlavourConfig.Production)
		{
			BrirenoAppData += $"-{Flavour.Current}";
		}

		// Derived folders are built after the flavour suffix is applied, so logs, node support and
		// the update log follow it too.
		BrirenoLogs = System.IO.Path.Combine(BrirenoAppData, "Logs");
		NodeSupport = System.IO.Path.Combine(BrirenoAppData, "node");
		UpdateLogfile = System.IO.Path.Combine(BrirenoLogs, "update-log.txt");
	}

	static internal void CreateRequired()
	{
		try
		{
			// CreateDirectory does nothing for folders that already exist, so running this on
			// every start is harmless.
			Directory.CreateDirectory(BrirenoAppData);
			Directory.CreateDirectory(BrirenoLogs);
			Directory.CreateDirectory(NodeSupport);
		}
		catch (Exception e)
		{
			MessageBox.Show("Couldn't create required folders: " + e.Message + "\n\nBrireno will shutdown.\n", "Fatal error", MessageBoxButton.OK, MessageBoxImage.Error);
			Log.Fatal(e, "Failed to create required directories");
			// Exit ends the process here, so no caller continues with the folders missing.
			System.Environment.Exit(1);
		}
	}
}
