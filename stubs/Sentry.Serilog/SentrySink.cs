// Stand-in for the Sentry.Serilog package: the Serilog sink that hands
// log events on to the Sentry SDK as events and breadcrumbs.
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog;

sealed class SentrySink : ILogEventSink, IDisposable
{
    readonly SentrySerilogOptions options;
    readonly IDisposable sdk;

    internal SentrySink(SentrySerilogOptions options)
    {
        this.options = options;
        // The SDK is initialised with the sink's options and flushed and closed when the logger is disposed.
        this.sdk = SentrySdk.Init(options);
    }

    /// <summary>
    /// This stub passes on every log event at or above the two levels, including events logged by
    /// the Sentry SDK itself; the real Sentry.Serilog sink drops those.
    /// </summary>
    public void Emit(LogEvent logEvent)
    {
        var message = logEvent.RenderMessage();
        var sourceContext = logEvent.Properties.TryGetValue("SourceContext", out var value) && value is ScalarValue { Value: string s } ? s : null;

        if (logEvent.Level >= this.options.MinimumEventLevel)
        {
            var sentryEvent = new SentryEvent(logEvent.Exception)
            {
                Message = new SentryMessage { Message = logEvent.MessageTemplate.Text, Formatted = message },
                Logger = sourceContext,
                Level = ToSentryLevel(logEvent.Level),
            };
            foreach (var property in logEvent.Properties)
            {
                sentryEvent.SetExtra(property.Key, property.Value is ScalarValue scalar ? scalar.Value : property.Value.ToString());
            }
            SentrySdk.CaptureEvent(sentryEvent);
        }

        if (logEvent.Level >= this.options.MinimumBreadcrumbLevel)
        {
            SentrySdk.AddBreadcrumb(message, sourceContext, level: ToBreadcrumbLevel(logEvent.Level));
        }
    }

    public void Dispose() => this.sdk.Dispose();

    static SentryLevel ToSentryLevel(LogEventLevel level) => level switch
    {
        LogEventLevel.Fatal => SentryLevel.Fatal,
        LogEventLevel.Error => SentryLevel.Error,
        LogEventLevel.Warning => SentryLevel.Warning,
        LogEventLevel.Information => SentryLevel.Info,
        _ => SentryLevel.Debug,
    };

    static BreadcrumbLevel ToBreadcrumbLevel(LogEventLevel level) => level switch
    {
        LogEventLevel.Fatal => BreadcrumbLevel.Fatal,
        LogEventLevel.Error => BreadcrumbLevel.Error,
        LogEventLevel.Warning => BreadcrumbLevel.Warning,
        LogEventLevel.Information => BreadcrumbLevel.Info,
        _ => BreadcrumbLevel.Debug,
    };
}
