/*
 * Null-object logger. Every Is*Enabled flag returns false, and every logging method, including
 * Log, ignores its arguments and writes nothing. Callers can therefore log unconditionally without
 * null checks. Because the exception overloads also ignore their input, passing null here never
 * throws, unlike TraceLoggerFacade, which rejects null exceptions. EmptyLoggerFacadeFactory
 * creates a new instance per request. LoggerManagerFacade falls back to that factory while no
 * other factory is registered.
 */
using System;

namespace This.Logging {
    internal class EmptyLoggerFacade : ILoggerFacade {
        /// <summary>
        /// Callers that check these flags before building costly messages skip that work entirely
        /// with this logger.
        /// </summary>
        public bool IsDebugEnabled {
            get { return false; }
        }

        public bool IsErrorEnabled {
            get { return false; }
        }

        public bool IsFatalEnabled {
            get { return false; }
        }

        public bool IsInfoEnabled {
            get { return false; }
        }

        public bool IsWarningEnabled {
            get { return false; }
        }

        public void Debug(Exception exception) {
        }

        public void Debug(string message) {
        }

        public void Debug(Exception exception, string message) {
        }

        public void Debug(string format, params object[] args) {
        }

        public void Debug(Exception exception, string format, params object[] args) {
        }

        public void Error(Exception exception) {
        }

        public void Error(string message) {
        }

        public void Error(Exception exception, string message) {
        }

        public void Error(string format, params object[] args) {
        }

        public void Error(Exception exception, string format, params object[] args) {
        }

        public void Fatal(Exception exception) {
        }

        public void Fatal(string message) {
        }

        public void Fatal(Exception exception, string message) {
        }

        public void Fatal(string format, params object[] args) {
        }

        public void Fatal(Exception exception, string format, params object[] args) {
        }

        public void Info(Exception exception) {
        }

        public void Info(string message) {
        }

        public void Info(Exception exception, string message) {
        }

        public void Info(string format, params object[] args) {
        }

        public void Info(Exception exception, string format, params object[] args) {
        }

        public void Warning(Exception exception) {
        }

        public void Warning(string message) {
        }

        public void Warning(Exception exception, string message) {
        }

        public void Warning(string format, params object[] args) {
        }

        public void Warning(Exception exception, string format, params object[] args) {
        }

        public void Log(string message, LoggingCategory category, LoggingPriority priority) {
        }
    }
}
