/*
 * Turns the Node process's stdout and stderr lines into log events. A record starts with the ASCII
 * record-separator character plus "LOG:", ends with "ENDLOG" plus that character, and carries
 * "severity|message". Each stream keeps its own buffer and severity, and a non-null severity means
 * a multi-line record is open. Lines outside any record are logged as unstructured text: debug for
 * stdout, error for stderr. Every message passes through SensitiveDataRedactor before it is
 * logged.
 */
using System.Text;
using Serilog;

namespace Brireno;

/// <summary>
/// Provides an asynchronous buffer that aggregates log lines by severity
/// for better organization and efficient processing of log messages.
/// </summary>
internal class NodeBackendLogBuffer : IWebSocketBackendLogBuffer
{
    private const string LogPrefix = "\u001eLOG:";
    private const string LogSuffix = "ENDLOG\u001e";
    
    private readonly StringBuilder _stdoutBuffer = new();
    private readonly StringBuilder _stderrBuffer = new();
    /// <summary>
    /// Null whenever no multi-line record is open on that stream. ResetBuffer restores null after
    /// each record.
    /// </summary>
    private string _stdoutSeverity;
    private string _stderrSeverity;
    
    public void ProcessStdOutLine(string line, ILogger log)
    {
        ProcessLine(line, log, _stdoutBuffer, ref _stdoutSeverity, isStdErr: false);
    }

    public void ProcessStdErrLine(string line, ILogger log)
    {
        ProcessLine(line, log, _stderrBuffer, ref _stderrSeverity, isStdErr: true);
    }

    /// <summary>
    /// Emits any unterminated records, stdout first and then stderr.
    /// </summary>
    public void FlushAllBuffers(ILogger log)
    {
        FlushBuffer(log, _stdoutBuffer, ref _stdoutSeverity, false);
        FlushBuffer(log, _stderrBuffer, ref _stderrSeverity, true);
    }

    private void ProcessLine(string line, ILogger log, StringBuilder buffer, ref string severity, bool isStdErr)
    {
        // Log start
        if (line.StartsWith(LogPrefix))
        {
            // A new record start closes any record still open on this stream, so an unterminated
            // record is logged rather than merged into the next one.
            FlushBuffer(log, buffer, ref severity, isStdErr);
            
            var content = line[LogPrefix.Length..];

            // Single line log
            if (content.EndsWith(LogSuffix))
            {
                content = content[..^LogSuffix.Length];
                // Splitting on the first '|' only, so the message itself may contain '|'.
                var split = content.Split('|', 2);
                if (split.Length == 2)
                {
                    LogMessage(log, split[0], split[1], isStdErr);
                }
                else
                {
                    // Without a '|', the whole raw line, markers included, is logged as
                    // unstructured text.
                    LogUnstructured(log, line, isStdErr);
                }
            }
            else
            {
                // Multi line log start
                var split = content.Split('|', 2);
                if (split.Length == 2)
                {
                    severity = split[0];
                    buffer.AppendLine(split[1]);
                }
                else
                {
                    // No record is opened here, so the lines that follow are also treated as
                    // unstructured.
                    LogUnstructured(log, line, isStdErr);
                }
            }
            return;
        }
        
        // Log end
        if (line.EndsWith(LogSuffix) && severity != null)
        {
            buffer.AppendLine(line[..^LogSuffix.Length]);
            LogMessage(log, severity, buffer.ToString(), isStdErr);
            ResetBuffer(buffer, ref severity);
            return;
        }

        // Multi line log
        if (severity != null)
        {
            buffer.AppendLine(line);
            return;
        }
        
        // Unstructured log
        LogUnstructured(log, line, isStdErr);
    }
    
    /// <summary>
    /// Stderr always logs at Error, whatever the severity. On stdout the severity is matched
    /// case-insensitively; note it must be "warning", not "warn", and unknown values fall back to
    /// Debug.
    /// </summary>
    private void LogMessage(ILogger log, string severity, string message, bool isStdErr)
    {
        var sanitizedMessage = SensitiveDataRedactor.Instance.Redact(message);
        if (isStdErr)
        {
            log.Error(sanitizedMessage);
            return;;
        }
        
        switch (severity.ToLowerInvariant())
        {
            case "debug":
                log.Debug(sanitizedMessage);
                break;
            case "info":
                log.Information(sanitizedMessage);
                break;
            case "warning":
                log.Warning(sanitizedMessage);
                break;
            case "error":
                log.Error(sanitizedMessage);
                break;
            case "verbose":
                log.Verbose(sanitizedMessage);
                break;
            case "fatal":
                log.Fatal(sanitizedMessage);
                break;
            default:
                log.Debug(sanitizedMessage);
                break;
        }
    }
    
    private void LogUnstructured(ILogger log, string message, bool isStdErr)
    {
        var sanitizedMessage = SensitiveDataRedactor.Instance.Redact(message);
        if (isStdErr)
        {
            log.Error(sanitizedMessage);
        }
        else
        {
            log.Debug(sanitizedMessage);
        }
    }

    private void FlushBuffer(ILogger log, StringBuilder buffer, ref string severity, bool isStdErr)
    {
        // An empty buffer means no record is pending. Otherwise a missing severity defaults to
        // debug.
        if (buffer.Length <= 0) return;

        LogMessage(log, severity ?? "debug", buffer.ToString(), isStdErr);
        ResetBuffer(buffer, ref severity);
    }
    
    private static void ResetBuffer(StringBuilder buffer, ref string severity)
    {
        buffer.Clear();
        severity = null;
    }
}
