using Serilog;
using AppListEntry = Windows.ApplicationModel.Core.AppListEntry;
using CsBindgen;

namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Starts a packaged app elevated. A package entry has no file to run, so the shell is asked to
/// open its Applications-folder item with the "runas" verb, which prompts for elevation.
/// </summary>
internal static class MsixAdministratorLauncher
{
    internal static void RunAsAdministrator(string displayName, string? installedPath, AppListEntry entry)
    {
        var appsFolderItem = $@"shell:AppsFolder\{entry.AppUserModelId}";
        Log.Information("Running {DisplayName} ({InstalledPath}) as administrator", displayName, installedPath);
        NativeMethods.ShellExecute(appsFolderItem, null, NativeMethods.ShellExecuteOp.runas);
    }
}
