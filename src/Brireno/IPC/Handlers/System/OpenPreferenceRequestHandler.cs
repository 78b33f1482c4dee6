using System.Collections.Generic;
using System.Runtime.InteropServices;
using Brireno.Utils;
using CsBindgen;

namespace Brireno.IPC.Handlers.System;

[IPCHandler]
internal class OpenPreferenceRequestHandler : IOpenPreferenceRequestHandler<OpenPreferenceRequestHandler.Input>
{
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
        var path = App.Current.HostApi.SystemPreferencesDiscoveryService.GetPathFromIndex(input.path);
        if (path == null) throw new Exception("Failed to open preference");

        if (CustomSettingsMap.TryGetValue(path, out var customSetting))
        {
            NativeMethods.ShellExecute(customSetting.Item1, customSetting.Item2,
                NativeMethods.ShellExecuteOp.open);
            return Task.CompletedTask;
        }
        
        NativeMethods.ShellExecute(path, null, NativeMethods.ShellExecuteOp.open);
        return Task.CompletedTask;
    }

    internal sealed record Input(string path);
}
