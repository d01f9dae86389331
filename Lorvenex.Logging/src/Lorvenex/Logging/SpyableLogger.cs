/*
 * Wraps another logger so that each entry written through it is also reported to observers. Log,
 * IsEnabled and BeginScope go to the inner logger. Log then builds a SpyableLoggerLogEventArgs
 * from the level, the exception and the formatter output. It hands that first to an optional
 * callback given at construction and then to the Log event. The event args can rebuild a one-line
 * text of the entry through GetLogString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Logging
{
    public class SpyableLogger : ILorvenexLogger
    {
        private ILogger innerLogger;
        /// <summary>
        /// Called with the same args object as the Log event, ahead of the event's subscribers; may
        /// be null.
        /// </summary>
        private Action<object, SpyableLoggerLogEventArgs> logPredicate;

        public SpyableLogger(ILogger innerLogger)
        {
            // A null inner logger is refused here, so later calls need no null check on it.
            this.innerLogger = innerLogger ?? throw new ArgumentNullException(nameof(innerLogger));
        }

        public SpyableLogger(ILogger innerLogger, Action<object, SpyableLoggerLogEventArgs> logPredicate) : this(innerLogger)
        {
            this.logPredicate = logPredicate;
        }

        public event EventHandler<SpyableLoggerLogEventArgs> Log;

        /// <summary>
        /// The callback runs before the event, so its changes to shared state are visible to event
        /// subscribers.
        /// </summary>
        protected virtual void OnLog(LogLevel logLevel, Exception exception, string message)
        {
            var args = new SpyableLoggerLogEventArgs(logLevel, exception, message);
            logPredicate?.Invoke(this, args);
            Log?.Invoke(this, args);
        }

        /// <summary>
        /// Explicit implementation, reachable only through an ILogger or ILorvenexLogger reference,
        /// which also keeps it from clashing with the event named Log.
        /// </summary>
        void ILogger.Log<TState>(
            LogLevel logLevel,
            EventId eventId,
            TState state,
            Exception exception,
            Func<TState, Exception, string> formatter)
        {
            innerLogger.Log(logLevel, eventId, state, exception, formatter);
            // Observers are told after the inner logger, even when the level is disabled there,
            // because no IsEnabled check comes first. The formatter is called here, so a null
            // formatter throws only after the inner call. The text is already formatted, so the
            // args get IsMessageFormat false.
            OnLog(logLevel, exception, formatter(state, exception));
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return innerLogger.IsEnabled(logLevel);
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            return innerLogger.BeginScope(state);
        }

#pragma warning disable CS0618 // Type or member is obsolete
        public bool IsDebugEnabled => innerLogger.IsEnabled(LogLevel.Debug);
        public bool IsInfoEnabled => innerLogger.IsEnabled(LogLevel.Information);
        public bool IsWarningEnabled => innerLogger.IsEnabled(LogLevel.Warning);
        public bool IsErrorEnabled => innerLogger.IsEnabled(LogLevel.Error);
        public bool IsFatalEnabled => innerLogger.IsEnabled(LogLevel.Critical);
#pragma warning restore CS0618 // Type or member is obsolete
    }

    public class SpyableLoggerLogEventArgs : EventArgs
    {
        /// <summary>
        /// Format constructors copy args into a new array and set IsMessageFormat, so GetLogString
        /// fills the placeholders later; a null args array makes ToArray throw.
        /// </summary>
        public SpyableLoggerLogEventArgs(LogLevel? logLevel, Exception exception, string format, params object[] args)
        {
            LogLevel = logLevel;
            Exception = exception;

            IsMessageFormat = true;
            Message = format;
            Args = args.ToArray();
        }

        public SpyableLoggerLogEventArgs(LogLevel? logLevel, string format, params object[] args)
        {
            LogLevel = logLevel;
            IsMessageFormat = true;
            Message = format;
            Args = args.ToArray();
        }

        /// <summary>
        /// Plain-message constructors leave Args null and IsMessageFormat false, so the message is
        /// used as is.
        /// </summary>
        public SpyableLoggerLogEventArgs(LogLevel? logLevel, Exception exception, string message = null)
        {
            LogLevel = logLevel;
            Exception = exception;
            Message = message;
        }

        public SpyableLoggerLogEventArgs(LogLevel? logLevel, string message)
        {
            LogLevel = logLevel;
            Message = message;
        }

        public LogLevel? LogLevel { get; }

        public bool IsMessageFormat { get; }

        public string Message { get; }

        public IList<object> Args { get; }

        public Exception Exception { get; }

        public string GetLogString(bool includeLevel = true)
        {
            // For example, Warning with an InvalidOperationException and message "x" gives
            // "WARNING System.InvalidOperationException x"; a missing part is skipped along with
            // its separating space.
            var logString = includeLevel && LogLevel.HasValue
                ? LogLevel.Value.ToString().ToUpper()
                : string.Empty;
            if (Exception != null)
            {
                if (logString.Length > 0) logString += " ";
                logString += Exception.GetType().FullName;
            }

            // A null or whitespace-only message adds nothing.
            if (!string.IsNullOrWhiteSpace(Message))
            {
                if (logString.Length > 0) logString += " ";

                // Only numbered placeholders such as {0} are filled from Args; a named one such as
                // "{Count}" makes string.Format throw a FormatException.
                if (IsMessageFormat)
                    logString += string.Format(Message, Args.ToArray());
                else
                    logString += Message;
            }

            return logString;
        }
    }
}
