/*
 * Adapts the Node backend, run under a WebSocketBackendSupervisor, to the IBackend interface. The
 * constructor creates the supervisor at once; each Send first awaits the supervisor's Bridge task,
 * so requests made before the bridge is ready wait for it rather than fail. Launched subscriptions
 * are forwarded straight to the supervisor's own event.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Brireno.IPC.Handlers;
using Brireno.Utils;
using Serilog;
using uniffi.xray_backend_coordinator;

// ReSharper disable once CheckNamespace
namespace Brireno;

internal class LegacyBackend : IBackend
{
    internal readonly WebSocketBackendSupervisor Instance;
    /// <summary>
    /// Shared with the NodeBackend created in the constructor.
    /// </summary>
    internal readonly InteropCertificates Certificates = new();
    
    internal LegacyBackend(IAppDataStorage appData, StartupTracer startupTracer, bool enableDiagnosticMode = false) {
        Log.Warning("Starting Node backend from {NodeRootScript}", Paths.NodeRootScript);
        Instance = new WebSocketBackendSupervisor(new NodeBackend(appData, Certificates, startupTracer, enableDiagnosticMode));
    }

    public Task Stop() {
        return Instance.KillGracefullyIfPossible();
    }

    public async Task<TOutput?> Send<TInput, TOutput>(string method, TInput input)
    {
        return await (await Instance.Bridge).Request<TOutput?>(method, input);
    }
    
    public async Task Send<TInput>(string method, TInput input)
    {
        await (await Instance.Bridge).Request(method, input);
    }

    public event EventHandler<IBackendLaunchedEventArgs>? Launched
    {
        add => Instance.Launched += value;
        remove => Instance.Launched -= value;
    }
}
