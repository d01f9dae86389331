/*
 * A logger that drops every entry and reports every level as disabled. LoggerManager hands it out
 * whenever no factory is registered.
 */
using System;
using Microsoft.Extensions.Logging;

namespace Lorvenex.Logging
{
    internal class EmptyLogger : ILogger
    {
        public void Log<TState>(
            LogLevel logLevel,
            EventId eventId,
            TState state,
            Exception exception,
            Func<TState, Exception, string> formatter)
        {
            // Do Nothing
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return false;
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            // Callers get null back, and a using block over null simply skips disposal.
            return null;
        }
    }
}
