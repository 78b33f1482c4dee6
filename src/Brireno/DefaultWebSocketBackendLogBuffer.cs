using Serilog;

namespace Brireno;

/// <summary>
/// A log buffer implementation that simply forwards log messages to a logger without buffering.
/// This is the default implementation for new backends.
/// </summary>
internal sealed class DefaultWebSocketBackendLogBuffer : IWebSocketBackendLogBuffer
{
    public void FlushAllBuffers(ILogger log)
    {
        // No buffering in default implementation
    }

    public void ProcessStdErrLine(string line, ILogger log)
    {
        // Mirrors NodeBackendLogBuffer's plain-line rule: stderr is logged as Error and stdout as
        // Debug, both after redaction.
        log.Error(SensitiveDataRedactor.Instance.Redact(line));
    }

    public void ProcessStdOutLine(string line, ILogger log)
    {
        log.Debug(SensitiveDataRedactor.Instance.Redact(line));
    }
}
