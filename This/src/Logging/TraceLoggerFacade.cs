/*
 * Writes log calls to System.Diagnostics.Trace, so output goes to the process's configured trace
 * listeners. Debug and Info map to TraceInformation, Warning maps to TraceWarning, and Error and
 * Fatal map to TraceError. Every level flag reports true. Each overload that takes an exception
 * first passes it to Guard.ThrowArgumentNullException, so a null exception throws
 * ArgumentNullException before anything is written. Logger uses this class as its DefaultLogger,
 * and TraceLoggerFacadeFactory returns a new instance per request.
 */
using System;
using System.Diagnostics;
using This.Internal;

namespace This.Logging {
    internal class TraceLoggerFacade : ILoggerFacade {
        public bool IsDebugEnabled {
            get { return true; }
        }

        public bool IsErrorEnabled {
            get { return true; }
        }

        public bool IsFatalEnabled {
            get { return true; }
        }

        public bool IsInfoEnabled {
            get { return true; }
        }

        public bool IsWarningEnabled {
            get { return true; }
        }

        /// <summary>
        /// Writes only exception.ToString(), which includes the exception type, message and stack
        /// trace.
        /// </summary>
        public void Debug(Exception exception) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceInformation(exception.ToString());
        }

        public void Debug(string message) {
            Trace.TraceInformation(message);
        }

        public void Debug(Exception exception, string message) {
            Guard.ThrowArgumentNullException(exception);
            // Output is the message, a colon, then the exception text, e.g. "Save failed:
            // System.IO.IOException: ...".
            Trace.TraceInformation("{0}: {1}", message, exception.ToString());
        }

        public void Debug(string format, params object[] args) {
            // format and args are handed on unchanged, and Trace does the formatting.
            Trace.TraceInformation(format, args);
        }

        public void Debug(Exception exception, string format, params object[] args) {
            Guard.ThrowArgumentNullException(exception);
            // The caller's format is filled in first and placed before the exception text; format
            // "Id {0}" with args {7} gives "Id 7: " followed by the exception.
            Trace.TraceInformation("{0}: {1}", string.Format(format, args), exception.ToString());
        }

        public void Error(Exception exception) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceError(exception.ToString());
        }

        public void Error(string message) {
            Trace.TraceError(message);
        }

        public void Error(Exception exception, string message) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceError("{0}: {1}", message, exception.ToString());
        }

        public void Error(string format, params object[] args) {
            Trace.TraceError(format, args);
        }

        public void Error(Exception exception, string format, params object[] args) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceError("{0}: {1}", string.Format(format, args), exception.ToString());
        }

        /// <summary>
        /// Fatal has no trace level of its own and is written as an error, so it looks the same as
        /// Error in trace output.
        /// </summary>
        public void Fatal(Exception exception) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceError(exception.ToString());
        }

        public void Fatal(string message) {
            Trace.TraceError(message);
        }

        public void Fatal(Exception exception, string message) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceError("{0}: {1}", message, exception.ToString());
        }

        public void Fatal(string format, params object[] args) {
            Trace.TraceError(format, args);
        }

        public void Fatal(Exception exception, string format, params object[] args) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceError("{0}: {1}", string.Format(format, args), exception.ToString());
        }

        public void Info(Exception exception) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceInformation(exception.ToString());
        }

        public void Info(string message) {
            Trace.TraceInformation(message);
        }

        public void Info(Exception exception, string message) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceInformation("{0}: {1}", message, exception.ToString());
        }

        public void Info(string format, params object[] args) {
            Trace.TraceInformation(format, args);
        }

        public void Info(Exception exception, string format, params object[] args) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceInformation("{0}: {1}", string.Format(format, args), exception.ToString());
        }

        public void Warning(Exception exception) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceWarning(exception.ToString());
        }

        public void Warning(string message) {
            Trace.TraceWarning(message);
        }

        public void Warning(Exception exception, string message) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceWarning("{0}: {1}", message, exception.ToString());
        }

        public void Warning(string format, params object[] args) {
            Trace.TraceWarning(format, args);
        }

        public void Warning(Exception exception, string format, params object[] args) {
            Guard.ThrowArgumentNullException(exception);
            Trace.TraceWarning("{0}: {1}", string.Format(format, args), exception.ToString());
        }

        [Obsolete]
        public void Log(string message, LoggingCategory category, LoggingPriority priority) {
            if (category == LoggingCategory.Exception) {
                Trace.TraceError(message);
            } else {
                Trace.TraceInformation(message);
            }
        }
    }
}
