/*
 * Represents a management console file, which this record always launches elevated, whatever the
 * caller asks for.
 */
using Brireno.Utils;
using CsBindgen;

namespace Brireno.HostAPI.AppDiscovery;

internal sealed record CollectedMmcConsole(
    string DisplayName,
    string MmcConsolePath,
    ApplicationId Id,
    ApplicationKind Kind = ApplicationKind.Application,
    string? Publisher = null) : CollectedApplication(DisplayName, Id, null, Kind, Publisher)
{
    internal override void Open()
    {
        RunAsAdministrator();
    }

    /// <summary>
    /// The arguments are ignored and elevation is still requested.
    /// </summary>
    internal override void Open(string args)
    {
        RunAsAdministrator();
    }

    internal override void RunAsAdministrator()
    {
        NativeMethods.ShellExecute(AbsoluteExecutablePath, null, NativeMethods.ShellExecuteOp.runas);
    }

    /// <summary>
    /// An empty string means no error message.
    /// </summary>
    internal override string Reveal()
    {
        Explorer.Reveal(AbsoluteExecutablePath);
        return "";
    }

    internal override string AbsoluteExecutablePath => MmcConsolePath;
}
