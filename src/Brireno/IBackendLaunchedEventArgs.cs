/*
 * Tells Launched subscribers whether a launch followed a failure and whether the legacy backend
 * raised it.
 */
using Brireno.IPC.Handlers;
using Brireno.Utils;
using Serilog;

// ReSharper disable once CheckNamespace
namespace Brireno;

internal class IBackendLaunchedEventArgs : EventArgs
{
    internal required bool IsRelaunchAfterFailure { get; init; }
    internal required bool IsLegacyBackend { get; init; }
}
