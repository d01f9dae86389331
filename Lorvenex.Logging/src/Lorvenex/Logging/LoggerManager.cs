/*
 * Hands out loggers from one process-wide factory that callers plug in through RegisterFactory.
 * Each CreateLogger call asks that factory for a logger and wraps it in a private adapter
 * implementing ILorvenexLogger, which forwards every call unchanged. When no factory is set, the
 * shared EmptyLogger is wrapped instead. The factory is read only when a logger is created, so
 * loggers created before registration stay silent afterwards, and a later registration never
 * reaches them.
 */
using System;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Logging
{
    /// <summary>
    /// LoggerManager
    /// </summary>
    public static class LoggerManager
    {
        /// <summary>
        /// It keeps no state, so this one copy serves every wrapper that needs the fallback.
        /// </summary>
        private static readonly EmptyLogger emptyLogger = new EmptyLogger();

        /// <summary>
        /// Null until RegisterFactory runs, and passing null there brings back the empty-logger
        /// fallback.
        /// </summary>
        private static Microsoft.Extensions.Logging.ILoggerFactory loggerFactory;

        /// <summary>
        /// CreateLogger
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns>instance of ILogger</returns>
        public static ILorvenexLogger CreateLogger(string categoryName)
        {
            // The null-conditional call yields null when no factory is set, and the ?? below then
            // picks the empty logger; a factory that returns null gets the same fallback.
            var logger = loggerFactory?.CreateLogger(categoryName);
            return new WrappedLogger(logger ?? emptyLogger);
        }

        /// <summary>
        /// CreateLogger
        /// </summary>
        /// <param name="type"></param>
        /// <returns>instance of ILogger</returns>
        public static ILorvenexLogger CreateLogger(Type type)
        {
            var logger = loggerFactory?.CreateLogger(type);
            return new WrappedLogger(logger ?? emptyLogger);
        }

        /// <summary>
        /// CreateLogger
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns>instance of ILogger</returns>
        public static ILorvenexLogger<T> CreateLogger<T>()
        {
            var logger = loggerFactory?.CreateLogger(typeof(T));
            // Uses the factory's Type overload, so the category comes from typeof(T).
            return new WrappedLogger<T>(logger ?? emptyLogger);
        }

        /// <summary>
        /// Replaces any earlier factory without disposing it, and loggers already handed out keep
        /// their old inner logger.
        /// </summary>
        public static void RegisterFactory(Microsoft.Extensions.Logging.ILoggerFactory newFactory)
        {
            loggerFactory = newFactory;
        }

        /// <summary>
        /// The registered factory, or null while none is registered.
        /// </summary>
        public static Microsoft.Extensions.Logging.ILoggerFactory GetBackingFactory()
        {
            return loggerFactory;
        }

        /// <summary>
        /// Returns the bare logger without the ILorvenexLogger wrapper.
        /// </summary>
        internal static ILogger CreateILogger(Type type)
        {
            // Same fallback as CreateLogger(Type) but without the wrapper; the cast gives both
            // operands of ?? the common type ILogger.
            return loggerFactory?.CreateLogger(type)
                ?? (ILogger)emptyLogger;
        }

        /// <summary>
        /// Holds the inner logger for its whole life and forwards each call to it.
        /// </summary>
        private class WrappedLogger : ILorvenexLogger
        {
            private readonly ILogger logger;
            public WrappedLogger(ILogger logger)
            {
                this.logger = logger;
            }

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            {
                logger.Log(logLevel, eventId, state, exception, formatter);
            }

            public bool IsEnabled(LogLevel logLevel)
            {
                return logger.IsEnabled(logLevel);
            }

            public IDisposable BeginScope<TState>(TState state)
            {
                return logger.BeginScope(state);
            }

#pragma warning disable CS0618 // Type or member is obsolete
            /// <summary>
            /// Each old flag maps to one standard level, with Fatal mapped to Critical.
            /// </summary>
            public bool IsDebugEnabled => logger.IsEnabled(LogLevel.Debug);
            public bool IsInfoEnabled => logger.IsEnabled(LogLevel.Information);
            public bool IsWarningEnabled => logger.IsEnabled(LogLevel.Warning);
            public bool IsErrorEnabled => logger.IsEnabled(LogLevel.Error);
            public bool IsFatalEnabled => logger.IsEnabled(LogLevel.Critical);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// Adds only the ILorvenexLogger&lt;T&gt; marker; all behaviour comes from the base
        /// wrapper.
        /// </summary>
        private class WrappedLogger<T> : WrappedLogger, ILorvenexLogger<T>
        {
            public WrappedLogger(ILogger logger) : base(logger)
            {
            }
        }
    }
}
