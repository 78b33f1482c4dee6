/*
 * Extension methods on a Serilog logger that attach a SendToSentry property, true or false,
 * through ForContext before writing at Warning, Error or Fatal level. A Sentry filter keyed on
 * that property can then override the usual choice based on level.
 */
using System;
using System.Runtime.CompilerServices;
using Serilog;

namespace Brireno;

public static class ILoggerSentryExtensions
{
	/// <summary>
	/// Every method here attaches this exact key, so anything that reads the flag must use the same
	/// string.
	/// </summary>
	public const string SendToSentryPropertyName = "SendToSentry";

	public static void WarningWithSentry(this ILogger logger, string messageTemplate, params object[] propertyValues)
	{
		// ForContext returns a child logger carrying the flag, so the tag applies to this one
		// event and not to the caller's logger.
		logger.ForContext(SendToSentryPropertyName, true).Warning(messageTemplate, propertyValues);
	}

	public static void ErrorWithoutSentry(this ILogger logger, string messageTemplate, params object[] propertyValues)
	{
		logger.ForContext(SendToSentryPropertyName, false).Error(messageTemplate, propertyValues);
	}
	
	public static void ErrorWithoutSentry(this ILogger logger, Exception exception, string messageTemplate, params object[] propertyValues)
	{
		logger.ForContext(SendToSentryPropertyName, false).Error(exception, messageTemplate, propertyValues);
	}

	public static void FatalWithoutSentry(this ILogger logger, string messageTemplate, params object[] propertyValues)
	{
		logger.ForContext(SendToSentryPropertyName, false).Fatal(messageTemplate, propertyValues);
	}
	
	public static void FatalWithoutSentry(this ILogger logger, bool sendToSentry, Exception exception, string messageTemplate, params object[] propertyValues)
	{
		logger.ForContext(SendToSentryPropertyName, false).Fatal(exception, messageTemplate, propertyValues);
	}
}
