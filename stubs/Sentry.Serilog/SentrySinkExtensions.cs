// Stand-in for the Sentry.Serilog package: `WriteTo.Sentry(...)`.
using Serilog.Configuration;
using Sentry.Serilog;

namespace Serilog;

public static class SentrySinkExtensions
{
    /// <summary>
    /// Adds a sink that initialises the Sentry SDK with the configured options and hands log events
    /// on to it.
    /// </summary>
    public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configureOptions)
    {
        var options = new SentrySerilogOptions();
        configureOptions(options);
        return loggerConfiguration.Sink(new SentrySink(options));
    }
}
