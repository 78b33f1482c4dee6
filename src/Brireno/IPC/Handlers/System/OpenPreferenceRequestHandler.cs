/*
 * Opens a system preference identified by an indexed path. Control-panel entries carrying the
 * discovery service's prefix are matched by category and display name and run through their
 * command. Any other path is resolved through the system preferences index. It is then either
 * launched through a special command from the custom map or opened directly with the shell.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Brireno.HostAPI;
using Brireno.Utils;
using CsBindgen;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class OpenPreferenceRequestHandler : IOpenPreferenceRequestHandler<OpenPreferenceRequestHandler.Input>
{
    /// <summary>
    /// Maps a resolved path to an executable and its arguments. For the environment variables
    /// entry, a process whose architecture matches the OS (both Arm64 or both X64) uses rundll32
    /// with EditEnvironmentVariables. Any other combination, such as an X64 process on Arm64, falls
    /// back to control.exe with sysdm.cpl.
    /// </summary>
    private static readonly Dictionary<string, (string, string)> CustomSettingsMap = new()
    {
        {
            "legacy-settings:environmentvariables",
            RuntimeInformation.OSArchitecture == Architecture.Arm64 &&
            RuntimeInformation.ProcessArchitecture == Architecture.Arm64
            || RuntimeInformation.OSArchitecture == Architecture.X64 &&
            RuntimeInformation.ProcessArchitecture == Architecture.X64
                ? ("rundll32.exe", "sysdm.cpl,EditEnvironmentVariables")
                : ("control.exe", "sysdm.cpl,,3")
        }
    };

    public static Task Handle(Input input, Source _)
    {
        // Control-panel items are indexed under their own prefix and opened through their command.
        var controlPanel = App.Current.HostApi._controlPanelDiscoveryService;
        if (input.path.StartsWith(controlPanel.ResourcePrefix))
        {
            // The key is rebuilt as prefix + "Category/DisplayName" and compared for exact
            // equality. For example, with category "System" and name "Display", only prefix +
            // "System/Display" matches.
            var item = ControlPanelItemsDiscovery.CplItems.Values.FirstOrDefault(x => controlPanel.ResourcePrefix + $"{x.Category}/{x.DisplayName}" == input.path);
            // An entry without a ClsId is reported as a failure instead of being executed.
            if (item.ClsId is null) throw new Exception("Failed to open preference");
            controlPanel.ExecuteCommand(item.Command);
            return Task.CompletedTask;
        }

        // The index entry is translated back to a real path, and an unknown index raises an
        // exception.
        var path = App.Current.HostApi.SystemPreferencesDiscoveryService.GetPathFromIndex(input.path);
        if (path == null) throw new Exception("Failed to open preference");

        // The custom map is checked against the resolved path, before the generic shell open.
        if (CustomSettingsMap.TryGetValue(path, out var customSetting))
        {
            NativeMethods.ShellExecute(customSetting.Item1, customSetting.Item2,
                NativeMethods.ShellExecuteOp.open);
            return Task.CompletedTask;
        }
        
        // All remaining paths are opened with the shell's "open" verb.
        NativeMethods.ShellExecute(path, null, NativeMethods.ShellExecuteOp.open);
        return Task.CompletedTask;
    }

    internal sealed record Input(string path);
}
