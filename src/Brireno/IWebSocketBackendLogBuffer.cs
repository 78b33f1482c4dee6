/*
 * Takes backend output one line at a time, with stdout and stderr kept separate, each call writing
 * through the Serilog logger passed in.
 */
namespace Brireno;

using Serilog;
using System.Text.Json;
using Brireno.IPC;

internal interface IWebSocketBackendLogBuffer
{
    void ProcessStdOutLine(string line, Serilog.ILogger log);
    void ProcessStdErrLine(string line, Serilog.ILogger log);
    void FlushAllBuffers(Serilog.ILogger log);
}
