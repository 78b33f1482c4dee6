using Brireno.IPC.Handlers;
using Brireno.IPC.Payload.Inbound;
using Brireno.IPC.Payload.Outbound;
using Brireno.Services;
using Brireno.Utils;
using Serilog;
using uniffi.xray_backend_ffi;
using HostCallback = Brireno.IPC.Handlers.HostCallback;

// ReSharper disable once CheckNamespace
namespace Brireno;

/// <summary>
/// Launch details passed to subscribers, including whether this is a restart after a crash.
/// </summary>
internal class IBackendLaunchedEventArgs : EventArgs
{
    internal required bool IsRelaunchAfterFailure { get; init; }
    internal required bool IsLegacyBackend { get; init; }
}
