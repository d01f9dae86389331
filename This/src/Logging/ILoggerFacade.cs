using System;

namespace This.Logging {
    /// <summary>
    /// Logger used by the framework; LoggerManagerFacade creates it from the registered factory.
    /// </summary>
    public interface ILoggerFacade {
        bool IsErrorEnabled { get; }

        void Info(string message);

        void Warning(string message);

        void Error(Exception exception, string message);

        void Log(string message, LoggingCategory category, LoggingPriority priority);
    }

    /// <summary>
    /// Creates loggers by name or by type.
    /// </summary>
    public interface ILoggerFacadeFactory {
        ILoggerFacade CreateLogger(string name);

        ILoggerFacade CreateLogger(Type type);
    }

    public enum LoggingCategory {
        Debug,
        Exception,
        Info,
        Warn
    }

    public enum LoggingPriority {
        None
    }
}
