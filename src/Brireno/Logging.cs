/*
 * Builds the process-wide Serilog logger. Events are enriched from the log context and by a
 * redactor, held in an in-memory ring buffer, written asynchronously to rolling files and, unless
 * the build disables it, sent to Sentry. GetRecentLogs returns the buffered events as plain
 * records.
 */
using System;
using System.IO;
using System.Linq;
using IDisposableGenerator;
using Sentry;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using Serilog.Sinks.File;
using LoggerConfigurationAsyncExtensions = Serilog.LoggerConfigurationAsyncExtensions;
using FileLoggerConfigurationExtensions = Serilog.FileLoggerConfigurationExtensions;

namespace Brireno;

static class Logging
{
	/// <summary>
	/// One buffer for the whole process, shared by every logger that Initialize creates.
	/// </summary>
	static readonly RingBufferSink _ringBufferSink = new();

	public static void SetSentryOptions(Sentry.Serilog.SentrySerilogOptions o)
	{
		o.Dsn = Secrets.SentryWindowsDsn;
		o.MinimumBreadcrumbLevel = LogEventLevel.Information; // Information, Warning and Error
		o.MinimumEventLevel = LogEventLevel.Warning; // Warning and Error
		o.AttachStacktrace = true;
		o.SendDefaultPii = false;
		o.IsGlobalModeEnabled = true;
		o.Release = App.Version;
		o.Environment = Flavour.Current.ToString().ToLowerInvariant();
		o.Distribution = "162f6ce3493687b1f430e77fe4be8b95b7f3db73"; // Build number, for differentiating the specific builds with the same version
		o.MaxBreadcrumbs = 100;
		// Keeps about one trace in five and about half of the events.
		o.TracesSampleRate = .2;
		o.SampleRate = .5f;
		o.StackTraceMode = StackTraceMode.Enhanced;
		o.AutoSessionTracking = true;
		
		o.AddEventProcessor(new AggregateExceptionPreventer());
		// Only host events pass, and SendToSentry (ILoggerSentryExtensions) decides over the level.
		o.AddEventProcessor(new SentryEventFilter());
	}

	public static Logger Initialize(string logsDirectory, LogEventLevel logLevel, bool logToConsole)
	{
		// The minimum level applies before any sink, so the buffer and the file only see events at
		// logLevel or above.
		LoggerConfiguration loggerConfig = new LoggerConfiguration()
			.Enrich.FromLogContext()
			.MinimumLevel.Is(logLevel)
			.Enrich.With(SensitiveDataRedactor.Instance)
			.WriteTo.Sink(_ringBufferSink)
			// All sinks must be included within the async to avoid threading issues
			.WriteTo.Async(a =>
			{
				// 4194304 bytes is 4 MiB. A new file starts each day or when it reaches that size,
				// and only the newest 31 files are kept.
				a.File(
					path: Path.Combine(logsDirectory, $"Brireno-{Flavour.Current}-.log"),
					restrictedToMinimumLevel: LogEventLevel.Verbose,
					outputTemplate:
					"[{Level:u3} {UtcTimestamp:HH:mm:ss} {SourceContext}] {Message:lj}{NewLine}{Exception}",
					fileSizeLimitBytes: 4194304,
					rollingInterval: RollingInterval.Day,
					rollOnFileSizeLimit: true,
					retainedFileCountLimit: 31
				);
			});
		// Sentry runs in its own sub-logger, configured by SetSentryOptions.
		if (!BuildEnvironment.DisableSentry)
			loggerConfig = loggerConfig.WriteTo.Logger(sentryConfig => { sentryConfig.WriteTo.Sentry(SetSentryOptions); });
		Logger logger = loggerConfig.CreateLogger();
		Log.Logger = logger;

		return logger;
	}

	public static LogEventData[] GetRecentLogs()
	{
		return _ringBufferSink.GetRecentLogs();
	}

	public static void SetAnonymousUserId(string anonymousUserId)
	{
		// Does nothing when the build disables Sentry.
		if (!BuildEnvironment.DisableSentry) SentrySdk.ConfigureScope(s => { s.User = new SentryUser { Id = anonymousUserId }; });
	}
}

[GenerateDispose(false)]
sealed class RingBufferSink : ILogEventSink, IDisposable
{
	const int MaxEntries = 100;
	readonly System.Collections.Concurrent.ConcurrentQueue<LogEvent> _buffer = new();
	bool isDisposed = false;

	public void Emit(LogEvent logEvent)
	{
		// With 100 events held, the 101st first evicts the oldest, so the buffer stays at
		// MaxEntries.
		while (_buffer.Count >= MaxEntries)
		{
			_buffer.TryDequeue(out _);
		}

		_buffer.Enqueue(logEvent);
	}

	public LogEventData[] GetRecentLogs()
	{
		// Oldest first. Timestamps become UTC with milliseconds, and messages are rendered with
		// their property values.
		return _buffer.Select(logEvent => new LogEventData(
			logEvent.Timestamp.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
			logEvent.Level.ToString(),
			logEvent.RenderMessage(),
			logEvent.SourceContext()
		)).ToArray();
	}

	/// <summary>
	/// Returns recent log entries as raw LogEvent objects.
	/// </summary>
	public LogEvent[] GetRecentLogsRaw()
	{
		return _buffer.ToArray();
	}

	[CallOnDispose]
	public void Clear()
	{
		while (_buffer.TryDequeue(out _))
		{
		}
	}
	public void Dispose()
	{
		Dispose(true);
	}

	/// <summary>
	/// isDisposed stops a second Dispose from clearing again.
	/// </summary>
	void Dispose(bool disposing)
	{
		if (!isDisposed)
		{
			if (disposing)
			{
				Clear();
				isDisposed = true;
			}
		}
	}
}

sealed record LogEventData(string date, string level, string message, string source);

static class LogEventEx
{
	internal static string SourceContext(this LogEvent e)
	{
		// Falls back to unknown when the property is missing or isn't a string scalar.
		return e.Properties.TryGetValue("SourceContext", out var property) && property is ScalarValue { Value: string s }
			? s
			: "unknown";
	}
}
