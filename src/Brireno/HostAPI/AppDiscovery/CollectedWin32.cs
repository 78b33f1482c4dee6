/*
 * Represents a plain executable found by its path, which it launches, elevates and reveals
 * directly with that same path.
 */
using Brireno.Utils;
using CsBindgen;

namespace Brireno.HostAPI.AppDiscovery;

internal sealed record CollectedWin32(
    string DisplayName,
    string ExecutablePath,
    ApplicationId Id,
    ApplicationKind Kind = ApplicationKind.Application,
    string? Publisher = null) : CollectedApplication(DisplayName, Id, null, Kind, Publisher)
{
    internal override void Open()
    {
        NativeMethods.ShellExecute(ExecutablePath, null, NativeMethods.ShellExecuteOp.open);
    }

    /// <summary>
    /// The arguments are passed unchanged to the executable.
    /// </summary>
    internal override void Open(string args)
    {
        NativeMethods.ShellExecute(ExecutablePath, args, NativeMethods.ShellExecuteOp.open);
    }

    internal override void RunAsAdministrator()
    {
        NativeMethods.ShellExecute(ExecutablePath, null, NativeMethods.ShellExecuteOp.runas);
    }

    /// <summary>
    /// The empty string means the folder was revealed and there is no error message.
    /// </summary>
    internal override string Reveal()
    {
        Explorer.Reveal(ExecutablePath);
        return "";
    }

    internal override string AbsoluteExecutablePath => ExecutablePath;
}
