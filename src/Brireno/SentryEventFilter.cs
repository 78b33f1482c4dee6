using Sentry;
using Sentry.Extensibility;
using Sentry.Protocol;

namespace Brireno
{
    /// <summary>
    /// Filters events before they are sent; returning null from Process drops the event entirely.
    /// </summary>
    class SentryEventFilter : ISentryEventProcessor
    {
        static bool ShouldSendSentryEvent(SentryEvent e)
        {
            // get the SourceContext property from the event - the SourceContext is a different property than Extra, but it's how SourceContext is passed to Sentry
            if (!e.Extra.TryGetValue("SourceContext", out var sourceContextRaw))
                return false;

            var sourceContext = sourceContextRaw as string;

            // A SourceContext that is not a string is treated the same as a missing one, so the
            // event is dropped.
            if (sourceContext == null)
                return false;

            if (sourceContext != "host")
                return false;

            // if SendToSentry is present, use it
            if (e.Extra.TryGetValue("SendToSentry", out var sendToSentryRaw) && sendToSentryRaw is bool sendToSentry)
            {
                // An explicit SendToSentry flag wins over the level check, so a flagged host event
                // is sent even below Error, or skipped even at Fatal.
                return sendToSentry;
            }

            // otherwise attempt to check whether the SourceContext was the host and above a certain level - this is used for hard crashes that halt execution
            if (e.Level is { } eventLevel)
            {
                // Only Error and Fatal pass here; events without a level are dropped.
                return eventLevel >= SentryLevel.Error;
            }

            return false;
        }
        public SentryEvent? Process(SentryEvent @event)
        {
            if (!ShouldSendSentryEvent(@event))
                return null;

            // without an exception, add one built from the event's level and message
            if (@event is { Exception: null })
            {
                // The level becomes the exception type, so events are still grouped, e.g. Type
                // "Error" with the formatted message as value.
                @event.SentryExceptions = [
                    new SentryException
                    {
                        Type = @event.Level.ToString(),
                        Value = @event.Message?.Formatted
                    }
                ];
            }

            return @event;
        }
    }
}
