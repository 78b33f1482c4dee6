/*
 * Represents an application found through a shortcut file, launching through the shortcut and
 * reporting the shortcut's target as its executable.
 */
using Brireno.Utils;
using CsBindgen;

namespace Brireno.HostAPI.AppDiscovery;

internal sealed record CollectedLink(
    string ShortcutPath,
    string TargetPath,
    string DisplayName,
    ApplicationId Id,
    PwaApp? Pwa,
    ApplicationKind Kind = ApplicationKind.Application,
    string? Publisher = null) : CollectedApplication(DisplayName, Id, Pwa, Kind, Publisher)
{
    /// <summary>
    /// Launching the shortcut itself keeps whatever the shortcut defines; Open(args) instead
    /// launches the target, because the arguments must reach the executable.
    /// </summary>
    internal override void Open()
    {
        NativeMethods.ShellExecute(ShortcutPath, null, NativeMethods.ShellExecuteOp.open);
    }

    internal override void Open(string args)
    {
        NativeMethods.ShellExecute(AbsoluteExecutablePath, args, NativeMethods.ShellExecuteOp.open);
    }

    internal override void RunAsAdministrator()
    {
        NativeMethods.ShellExecute(ShortcutPath, null, NativeMethods.ShellExecuteOp.runas);
    }

    /// <summary>
    /// An empty string signals that the reveal succeeded and there is no message to show.
    /// </summary>
    internal override string Reveal()
    {
        Explorer.Reveal(ShortcutPath);
        return "";
    }

    internal override string GetPath()
    {
        return ShortcutPath;
    }
    
    internal override string AbsoluteExecutablePath => TargetPath;
}
