/*
 * Contract for a backend reached over a WebSocket: Launch starts a process, Connect opens a client
 * socket on a given port, and Config and LogBuffer expose its settings and log handling.
 */
namespace Brireno;

using Serilog;
using System.Diagnostics;
using System.Threading.Tasks;
using Brireno.IPC;
using System.Net.WebSockets;

internal interface IWebSocketBackend
{
    internal WebSocketBackendSupervisorConfig Config { get; }
    internal IWebSocketBackendLogBuffer LogBuffer { get; }
    
    internal Process Launch();
    internal Task<ClientWebSocket> Connect(int port);
}
