/*
 * Installs an update from an MSIX file by running a PowerShell script that updates and relaunches
 * the app, then waits for the script to exit. It first requires package identity. It then compares
 * the current package family name with the one read from the file, which separates a migration to
 * another family from an ordinary update. Only a migration whose script exits with code 0 returns
 * normally, after shutting the app down on the UI thread; every other outcome throws.
 */
using CommunityToolkit.Mvvm.Input;
using Brireno.Utils;
using Serilog;
using Sentry;
using Windows.ApplicationModel;
using System.Diagnostics;

namespace Brireno.IPC.Handlers.Releases;

[IPCHandler]
class PerformInstallUpdateRequestHandler : IPerformInstallUpdateRequestHandler<PerformInstallUpdateRequestHandler.Input> {
  internal sealed record Input(string path, bool silent);

  public static async Task Handle(Input input, Source _) {
    // Package.Current needs package identity, so an unpackaged run is logged and rejected before
    // it is read.
    if (!Msix.IsPackaged) {
      Log.Error("Cannot update a non-packaged application to {MsixPath}, skipping...", input.path);
      throw new Exception("Cannot update a non-packaged application");
    }
    var currentPackage = Package.Current;
    var currentPackageFamilyName = currentPackage.Id.FamilyName;

    // Check if target package family name matches current one
    var targetPackageFamilyName = currentPackageFamilyName;
    try {
      // If the family name can't be read, the target keeps the current name, so the update counts
      // as ordinary rather than a migration.
      targetPackageFamilyName = Msix.GetPackageFamilyName(input.path);
    } catch (Exception ex) {
      Log.Error(ex, "Couldn't obtain package family name from the new .msix -> treating as same");
    }

    var isMigrationUpdate = currentPackageFamilyName != targetPackageFamilyName;
    
    Log.Information("Initiating update to {MsixPath}[Type={NewMsixType}] from v{Version} {Flavour} [Type={CurrentMsixType}] (silent: {Silent})",
      input.path, GetMsixType(targetPackageFamilyName), App.Version, Flavour.Current, GetMsixType(Package.Current.Id.FamilyName), input.silent);

    // Let's just run a single command. This gets us around process duplication, lets us hide the command itself, etc.
    var startInfo = new ProcessStartInfo {
      FileName = Paths.PowerShell,
      ArgumentList = {
        "-NoProfile", "-ExecutionPolicy", "Bypass", "-File",
        global::System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "brireno_update_and_relaunch.ps1"),
        currentPackageFamilyName, targetPackageFamilyName ?? "", input.path ?? "", Paths.UpdateLogfile,
        input.silent ? "true" : "false"
      },
      UseShellExecute = false,
      CreateNoWindow = true
    };

    // The script receives, in order, the current family, target family, MSIX path, update log path
    // and "true" or "false" for silent; a null path becomes an empty string.
    try {
      using var updateAndRelaunchProcess = new Process();
      updateAndRelaunchProcess.StartInfo = startInfo;
      if (!updateAndRelaunchProcess.Start()) {
        throw new Exception("Failed to start the app update process");
      }
      await updateAndRelaunchProcess.WaitForExitAsync();
      
      // If this was a migration update, handle exit code and shutdown
      if (isMigrationUpdate) {
        // Exit code 0 counts as success; Shutdown is dispatched through the app's Dispatcher
        // because this code runs after an await and may not be on the UI thread.
        if (updateAndRelaunchProcess.ExitCode == 0) {
          Log.Information("Migration update completed successfully - shutting down gracefully");
          // Close the app gracefully so the packages can be fully removed
          App.Current.Dispatcher.Invoke(App.Current.Shutdown);
          return;
        } else {
          Log.Error("Migration update failed with exit code {ExitCode}", updateAndRelaunchProcess.ExitCode);
          throw new Exception($"Migration update failed with exit code {updateAndRelaunchProcess.ExitCode}. See update log for details.");
        }
      }
    } catch (Exception ex) {
      Log.Error(ex, "Failed to kickoff the app update");
      throw;
    }
    
    // Reached after an ordinary update's script exits, whatever its exit code.
    throw new Exception("Something went wrong while updating the app.");
  }

  /// <summary>
  /// Maps the two known family names to short labels for the log message; any other name logs as
  /// "&lt;unknown&gt;".
  /// </summary>
  static string GetMsixType(string familyName) {
    return familyName switch {
      "Com.BrirenoTechnologiesLtd.Brireno.Production_yw58zcv7bpp5a" => "DigiCert",
      "Brireno.Brireno_qypenmj9wpt2a" => "MsStore",
      _ => "<unknown>"
    };
  }
}
