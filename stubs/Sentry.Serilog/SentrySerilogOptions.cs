// Stand-in for the Sentry.Serilog package: the options of its Serilog sink.
using Serilog.Events;

namespace Sentry.Serilog;

/// <summary>
/// Sentry's own options (DSN, release, sample rates, ...) plus the two levels at which the sink
/// hands log events on to Sentry.
/// </summary>
public class SentrySerilogOptions : SentryOptions
{
    /// <summary>Log events at this level and above are sent to Sentry as events.</summary>
    public LogEventLevel MinimumEventLevel { get; set; } = LogEventLevel.Error;

    /// <summary>Log events at this level and above are recorded as breadcrumbs.</summary>
    public LogEventLevel MinimumBreadcrumbLevel { get; set; } = LogEventLevel.Information;
}
