/*
 * Gives ILogger older-style level methods, Debug, Info, Warning, Error and Fatal, each with five
 * overloads that pass straight through to the matching Microsoft.Extensions.Logging extension. The
 * overloads take an exception, a message or both, optionally with format arguments. No level check
 * happens here: each call goes to the logger's Log, and filtering is left to that logger.
 */
using System;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Logging
{
    public static class LorvenexLoggerExtensions
    {
        /// <summary>
        /// Exception-only form; the text passed on is null.
        /// </summary>
        public static void Debug(this ILogger iLogger, Exception exception)
        {
            // A null message with an exception binds to the (Exception, string, params object[])
            // overload of LogDebug with no arguments, since no other overload accepts an Exception
            // first.
            iLogger.LogDebug(exception, null);
        }

        public static void Debug(this ILogger iLogger, string message)
        {
            iLogger.LogDebug(message);
        }

        public static void Debug(this ILogger iLogger, Exception exception, string message)
        {
            iLogger.LogDebug(exception, message);
        }

        /// <summary>
        /// The message is a template whose placeholders are filled from args in order, so "Loaded
        /// {Count} items" with 3 gives "Loaded 3 items".
        /// </summary>
        public static void Debug(this ILogger iLogger, string message, params object[] args)
        {
            iLogger.LogDebug(message, args);
        }

        /// <summary>
        /// The exception travels as the entry's exception, separate from the formatted text.
        /// </summary>
        public static void Debug(this ILogger iLogger, Exception exception, string message, params object[] args)
        {
            iLogger.LogDebug(exception, message, args);
        }

        /// <summary>
        /// Info overloads mirror Debug's and log at LogLevel.Information.
        /// </summary>
        public static void Info(this ILogger iLogger, Exception exception)
        {
            iLogger.LogInformation(exception, null);
        }

        public static void Info(this ILogger iLogger, string message)
        {
            iLogger.LogInformation(message);
        }

        public static void Info(this ILogger iLogger, Exception exception, string message)
        {
            iLogger.LogInformation(exception, message);
        }

        public static void Info(this ILogger iLogger, string message, params object[] args)
        {
            iLogger.LogInformation(message, args);
        }

        public static void Info(this ILogger iLogger, Exception exception, string message, params object[] args)
        {
            iLogger.LogInformation(exception, message, args);
        }

        /// <summary>
        /// Warning overloads mirror Debug's and log at LogLevel.Warning.
        /// </summary>
        public static void Warning(this ILogger iLogger, Exception exception)
        {
            iLogger.LogWarning(exception, null);
        }

        public static void Warning(this ILogger iLogger, string message)
        {
            iLogger.LogWarning(message);
        }

        public static void Warning(this ILogger iLogger, Exception exception, string message)
        {
            iLogger.LogWarning(exception, message);
        }

        public static void Warning(this ILogger iLogger, string message, params object[] args)
        {
            iLogger.LogWarning(message, args);
        }

        public static void Warning(this ILogger iLogger, Exception exception, string message, params object[] args)
        {
            iLogger.LogWarning(exception, message, args);
        }

        /// <summary>
        /// Error overloads mirror Debug's and log at LogLevel.Error.
        /// </summary>
        public static void Error(this ILogger iLogger, Exception exception)
        {
            iLogger.LogError(exception, null);
        }

        public static void Error(this ILogger iLogger, string message)
        {
            iLogger.LogError(message);
        }

        public static void Error(this ILogger iLogger, Exception exception, string message)
        {
            iLogger.LogError(exception, message);
        }

        public static void Error(this ILogger iLogger, string message, params object[] args)
        {
            iLogger.LogError(message, args);
        }

        public static void Error(this ILogger iLogger, Exception exception, string message, params object[] args)
        {
            iLogger.LogError(exception, message, args);
        }

        /// <summary>
        /// There is no Fatal level in the standard enum, so these overloads log at
        /// LogLevel.Critical.
        /// </summary>
        public static void Fatal(this ILogger iLogger, Exception exception)
        {
            // Same overload choice as the exception-only Debug: a null template with no arguments.
            iLogger.LogCritical(exception, null);
        }

        public static void Fatal(this ILogger iLogger, string message)
        {
            iLogger.LogCritical(message);
        }

        public static void Fatal(this ILogger iLogger, Exception exception, string message)
        {
            iLogger.LogCritical(exception, message);
        }

        public static void Fatal(this ILogger iLogger, string message, params object[] args)
        {
            iLogger.LogCritical(message, args);
        }

        public static void Fatal(this ILogger iLogger, Exception exception, string message, params object[] args)
        {
            iLogger.LogCritical(exception, message, args);
        }
    }
}
