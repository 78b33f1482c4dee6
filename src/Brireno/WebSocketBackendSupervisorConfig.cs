/*
 * Holds the immutable settings a backend gives its supervisor: a context name, a process name, and
 * the files holding the backend's port and process id.
 */
using System.Net.WebSockets;
using Serilog;

namespace Brireno;

/// <summary>
/// Configuration for the WebSocket backend supervisor.
/// </summary>
internal readonly struct WebSocketBackendSupervisorConfig
{
    internal required string ContextName { get; init; }
    /// <summary>
    /// NodeBackend also uses this name to build the executable path, so "node" becomes node.exe.
    /// </summary>
    internal required string BackendProcessNameToKill { get; init; }
    internal required string PortFilePath { get; init; }
    internal required string PidFilePath { get; init; }
}
