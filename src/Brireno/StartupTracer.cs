/*
 * Times application startup as a Sentry transaction named "startup", opened when the tracer is
 * constructed. Its trace header and baggage are exposed so child processes started during startup
 * can join the trace. Finish closes the transaction once, clears that metadata and logs the
 * elapsed time. When the app was launched at login, a background task measures how long after the
 * session's first explorer process the tracer was created, and records that on the transaction. A
 * lock guards the transaction between Finish and that task.
 */
using System.Diagnostics;
using Sentry;
using Serilog;

namespace Brireno;

public class StartupTracer
{
    private readonly Stopwatch _stopwatch = Stopwatch.StartNew();
    private readonly DateTimeOffset _startedAt = DateTimeOffset.UtcNow;

    private ITransactionTracer _transaction = SentrySdk.StartTransaction("startup", "app");
    private DistributedTracingMetadata _distributedTracingMetadata;
    
    private readonly object _transactionLock = new();

    public StartupTracer(bool wasStartedByStartupTask)
    {
        _distributedTracingMetadata = MakeDistributedMetadata(_transaction);

        _transaction?.SetTag("launched_at_login", wasStartedByStartupTask ? "true" : "false");
        if (wasStartedByStartupTask)
        {
            _ = Task.Run(RecordStartupTaskDuration);
        }
    }

    /// <summary>
    /// An atomic read: comparing against null and writing null changes nothing, but returns the
    /// current reference.
    /// </summary>
    internal DistributedTracingMetadata TracingMetadata => Interlocked.CompareExchange(ref _distributedTracingMetadata, null, null);

    internal void Finish()
    {
        lock (_transactionLock)
        {
            // A second Finish call returns here, so the transaction is finished and the time
            // logged only once.
            if (_transaction == null) return;

            // end transaction and metadata
            _transaction.Finish();
            _transaction = null;
        }
        
        _stopwatch.Stop();
        // From now on TracingMetadata returns null, so later child processes start without trace
        // variables.
        Interlocked.Exchange(ref _distributedTracingMetadata, null);

        Log.Information("Startup finished in {ElapsedSeconds}s", _stopwatch.Elapsed.TotalSeconds);
    }

    private void RecordStartupTaskDuration()
    {
        try
        {
            var uptime = GetApproxLogonFromExplorer();
            if (uptime is not DateTimeOffset uptimeTs)
            {
                Log.Warning("Failed to get approximate logon time");
                return;
            }

            TimeSpan? duration = _startedAt - uptimeTs;
            if (duration is not TimeSpan durationTs)
            {
                Log.Warning("Failed to calculate startup task duration");
                return;
            }

            // If Finish has already run, _transaction is null and the measurement is dropped.
            lock (_transactionLock)
            {
                _transaction?.SetMeasurement("login_to_startup_duration", durationTs.TotalSeconds, MeasurementUnit.Duration.Second);   
            }
        }
        catch (Exception e)
        {
            Log.Warning(e, "Failed to capture app startup time");
        }
    }

    /// <summary>
    /// Uses the earliest-started explorer process in the current session as the logon time,
    /// converted to UTC. Returns null if there is none. Exceptions from reading process details are
    /// caught by RecordStartupTaskDuration.
    /// </summary>
    private static DateTimeOffset? GetApproxLogonFromExplorer()
    {
        var currentSessionId = Process.GetCurrentProcess().SessionId;
        
        // explorer is a good approximation and is more likely to be representative of the application's real experience
        var firstExplorer =  Process.GetProcessesByName("explorer")
            .Where(p => p.SessionId == currentSessionId)
            .OrderBy(p => p.StartTime).FirstOrDefault();
        
        return firstExplorer is not null
            ? new DateTimeOffset(firstExplorer.StartTime.ToUniversalTime(), TimeSpan.Zero)
            : null;
    }
    
    /// <summary>
    /// Returns null unless both a trace header and baggage are available.
    /// </summary>
    private static DistributedTracingMetadata MakeDistributedMetadata(ITransactionTracer transaction)
    {
        var traceHeader = transaction?.GetTraceHeader();
        var baggage = SentrySdk.GetBaggage();
        
        return traceHeader is not null && baggage is not null 
            ? new DistributedTracingMetadata(baggage.ToString(), traceHeader.ToString()) 
            : null;
    }
}

/// <summary>
/// Text forms of Sentry baggage and trace header that NodeBackend passes to the child as
/// SENTRY_STARTUP_BAGGAGE and SENTRY_STARTUP_TRACE_ID.
/// </summary>
internal record DistributedTracingMetadata(string Baggage, string TraceId);
