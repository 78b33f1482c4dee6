using System;
using System.CommandLine;
using Brireno.Utils;
using Serilog.Events;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Win32;
using CsBindgen;

namespace Brireno;

public class CmdLineOptions
{
	public LogEventLevel LogLevel;
	public bool LogToConsole;
	public bool StartFrontendDevServer;
	public bool ClearAppDataStorage;
	public bool EnableWebViewDebug;
	public bool EnableDiagnosticMode;
	public const string EnableWebViewDebugFlag = "--enable-webview-debug";
	public const string EnableDiagnosticModeFlag = "--diagnostic-mode";
	public string DeepLink;
	public bool DidRestartByOS;
	public bool ForceWebSockets;
	public bool WasSilentRestart;
	
	/// <summary>
	/// Parses startup options once; any failure is written to stderr and leaves every field at its
	/// default, so construction never throws.
	/// </summary>
	public CmdLineOptions(string[] args)
	{
		try
		{
			// If the app is MSIX packaged, then the args need to be obtained from the activation context and parsed differently
			if (Msix.IsPackaged)
			{
				// Packaged apps get their arguments from the activation context, not from args, so
				// the process arguments are replaced when a non-empty command line is found.
				IActivatedEventArgs activatedArgs = AppInstance.GetActivatedEventArgs();
				string? commandLine = null;

				switch (activatedArgs)
				{
					// When the app is launched using a custom protocol
					case ICommandLineActivatedEventArgs commandLineActivatedEventArgs:
						commandLine = commandLineActivatedEventArgs.Operation.Arguments;
						break;

					// When the app is launched normally
					case LaunchActivatedEventArgs launchActivatedEventArgs:
						commandLine = launchActivatedEventArgs.Arguments;
						break;
				}

				if (!string.IsNullOrEmpty(commandLine))
				{
					// A null result keeps the original args rather than passing an empty array on.
					string[]? commandLineArgsFromMsix = NativeMethods.ParseCommandLine(commandLine);

					if (commandLineArgsFromMsix is not null)
					{
						args = commandLineArgsFromMsix;
					}
				}
			}

			Initialize(args);
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("Failed to initialize cmd line options: {0}", e.Message);
		}
	}

	void Initialize(string[] args)
	{
		// The diagnostic-mode flag fills EnableDiagnosticMode, not LogToConsole, which no handler
		// ever assigns.
		Option<bool> logToConsoleOption = new(EnableDiagnosticModeFlag, "Enable diagnostic mode with verbose logging");
		// Despite the variable name, this option feeds ForceWebSockets; StartFrontendDevServer is
		// never set.
		Option<bool> startFrontEndDevServer = new("--force-ws");
		Option<string> logLevel = new("--log-level", "Set log level");
		Option<bool> clearAppDataStorage = new("--clear-app-data-storage", "Clear internal data storage");
		Option<bool> operatingSystemRestart = new("--operating-system-restart", "Application was auto restarted by the OS");
		Option<bool> silentRestart = new("--silent-restart", "Application was restarted silently after update");

		// Options are split across two root commands that are each invoked over the same args,
		// with unmatched tokens ignored, so both sets can appear on one command line.
		RootCommand logSettings = new RootCommand()
		{
			logToConsoleOption,
			startFrontEndDevServer,
			logLevel,
			clearAppDataStorage,
			operatingSystemRestart
		};

		RootCommand silentRestartRootCommand = new RootCommand()
		{
			silentRestart
		};

		RootCommand rootCommand = new()
		{
			logSettings,
			silentRestartRootCommand
		};

		silentRestartRootCommand.SetHandler((bool silentRestartFlag) =>
		{
			WasSilentRestart = silentRestartFlag;
		}, silentRestart);

		// Default level; an absent or unrecognised --log-level value falls back to this through
		// the discard arm below.
		LogLevel = LogEventLevel.Information;

		logSettings.SetHandler((enableDiagnosticModeFlag, forceWebSockets, logLevelFlag, clearAppDataStorageFlag, operatingSystemRestartFlag) =>
		{
			EnableDiagnosticMode = enableDiagnosticModeFlag;
			ForceWebSockets = forceWebSockets;

			// Diagnostic mode wins over --log-level and forces Verbose; "Verbose" itself is not
			// accepted as a --log-level value.
			if (enableDiagnosticModeFlag)
			{
				LogLevel = LogEventLevel.Verbose;
			}
			else
			{
				LogLevel = logLevelFlag switch
				{
					"Debug" => LogEventLevel.Debug,
					"Information" => LogEventLevel.Information,
					"Warning" => LogEventLevel.Warning,
					"Error" => LogEventLevel.Error,
					"Fatal" => LogEventLevel.Fatal,
					_ => LogLevel
				};
			}

			ClearAppDataStorage = clearAppDataStorageFlag;
			DidRestartByOS = operatingSystemRestartFlag;
		}, logToConsoleOption, startFrontEndDevServer, logLevel, clearAppDataStorage, operatingSystemRestart);

		// Try to extract global deep link from args if the app is packaged with MSIX
		Uri? deepLinkFromMsixArgs = null;

		// A deep link in the activation context takes priority; only a single bare argument is
		// tried as a URI otherwise.
		if (Msix.IsPackaged && AppInstance.GetActivatedEventArgs() is ProtocolActivatedEventArgs { Kind: ActivationKind.Protocol } eventArgs)
		{
			deepLinkFromMsixArgs = eventArgs.Uri;
		}
		// If no global deep link was given in the activation context args, try to get it from the command line args
		else if (args.Length == 1)
		{
			Uri.TryCreate(args[0], UriKind.Absolute, out deepLinkFromMsixArgs);
		}

		// A recognised deep link ends parsing, so no flags are read and all option fields keep
		// their defaults.
		if (deepLinkFromMsixArgs is not null && HandleGlobalCustomProtocolUri(deepLinkFromMsixArgs))
		{
			return;
		}

		foreach (var symbol in rootCommand)
		{
			// Ignore not supported command line args
			var rootCmd = (RootCommand)symbol;

			rootCmd.TreatUnmatchedTokensAsErrors = false;

			rootCmd.Invoke(args);
		}
	}

	bool HandleGlobalCustomProtocolUri(Uri uri)
	{
		// Scheme match is a case-insensitive prefix, so any scheme beginning with either string
		// counts.
		if (!uri.Scheme.StartsWith("com.brireno", StringComparison.OrdinalIgnoreCase) &&
		    !uri.Scheme.StartsWith("brireno", StringComparison.OrdinalIgnoreCase))
		{
			// Not a Brireno command deep link
			return false;
		}

		// Was deep link, it is not needed to be parsed anymore by command line args parser
		DeepLink = uri.ToString();
		return true;
	}
}
