/*
 * Creates a uniffi coordinator configured to run the Node backend script: the node executable,
 * script argument, environment, pid file path, database key and signature secret, optional tracing
 * metadata, timeouts and restart limits.
 */
using System.IO;

namespace Brireno;

internal static class XrayBackendCoordinatorFactory
{
    public static uniffi.xray_backend_coordinator.Coordinator CreateCoordinator(
        IAppDataStorage appData,
        BackendEventHandler eventHandler,
        StartupTracer? startupTracer,
        bool enableDiagnosticMode = false)
    {
        string packageDir = Path.GetFullPath(Utils.Paths.NodeRootScript);
        // The script's parent directory is where a packaged build looks for node.exe; GetParent
        // returns null only for a root path.
        string nodePath = GetNodeExecutablePath(Directory.GetParent(packageDir)!.FullName);

        return new uniffi.xray_backend_coordinator.Coordinator(
            new uniffi.xray_backend_coordinator.Config(
                nodePath,
                GetArgs(packageDir),
                NodeBackend.MakeEnvironment(appData.GetAnonymousUserId(), useWebSocketForTransport: false, distributedMetadata: null, enableDiagnosticMode: enableDiagnosticMode),
                Path.Combine(Utils.Paths.NodeSupport, "backend.pid"),
                new uniffi.xray_backend_coordinator.Secrets(
                    NodeBackend.ObtainDatabaseEncryptionKey(appData),
                    Secrets.SignatureSecret),
                startupTracer?.TracingMetadata is { } tm
                    ? new uniffi.xray_backend_coordinator.DistributedTracingMetadata(tm.TraceId, tm.Baggage)
                    : null,
                startupTimeout: TimeSpan.FromMinutes(5),
                requestTimeout: TimeSpan.FromSeconds(30),
                shutdownTimeout: TimeSpan.FromSeconds(10),
                startupTimeoutExtension: TimeSpan.FromSeconds(5),
                maxRestartAttempt: WebSocketBackendSupervisor.MaxRelaunchAttempts,
                maxRestartAttemptDuration: TimeSpan.FromSeconds(10)),
            eventHandler);
    }

    /// <summary>
    /// Returns a one-element array holding the script path, the only argument given to node.
    /// </summary>
    private static string[] GetArgs(string scriptPath)
    {
        List<string> args = [];
        args.Add(scriptPath);
        return args.ToArray();
    }

    private static string GetNodeExecutablePath(string workingDirectory)
    {
        if (Utils.Msix.IsPackaged)
        {
            return Path.Combine(workingDirectory, "node.exe");
        }
        else
        {
            // Unpackaged runs resolve this relative path against the process's current directory,
            // not the executable's location.
            return Path.Combine(Path.GetFullPath("../../../../../../assets/backend"), "node.exe");
        }
    }
}
