using Sentry;
using Sentry.Extensibility;

namespace Brireno;

/// <summary>
/// Keeps AggregateException wrappers out of the events sent to Sentry, so an event is reported
/// under the exceptions it wraps rather than under the wrapper. An event with nothing but the
/// wrapper is left as it is.
/// </summary>
internal sealed class AggregateExceptionPreventer : ISentryEventProcessor
{
    public SentryEvent? Process(SentryEvent @event)
    {
        if (@event.SentryExceptions is not { } exceptions)
        {
            return @event;
        }

        var unwrapped = exceptions.Where(e => e.Type != typeof(AggregateException).FullName).ToList();
        if (unwrapped.Count > 0 && unwrapped.Count < exceptions.Count())
        {
            @event.SentryExceptions = unwrapped;
        }

        return @event;
    }
}
