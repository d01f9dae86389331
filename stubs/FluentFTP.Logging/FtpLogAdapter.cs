// Stand-in for FtpLogAdapter of the FluentFTP.Logging package, which NuGet does not serve here.
// It hands FluentFTP's log entries (IFtpLogger) on to a Microsoft.Extensions.Logging ILogger.
using System;
using Microsoft.Extensions.Logging;

namespace FluentFTP.Logging
{
    /// <summary>
    /// Passes each FTP log entry to an <see cref="ILogger"/>, mapping the FTP trace level to a log level.
    /// </summary>
    public class FtpLogAdapter : IFtpLogger
    {
        private readonly ILogger logger;

        public FtpLogAdapter(ILogger logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public void Log(FtpLogEntry entry)
        {
            var level = ToLogLevel(entry.Severity);
            if (!logger.IsEnabled(level))
            {
                return;
            }
            logger.Log(level, 0, entry.Message, entry.Exception, (message, exception) => message ?? exception?.Message ?? string.Empty);
        }

        private static LogLevel ToLogLevel(FtpTraceLevel level)
        {
            switch (level)
            {
                case FtpTraceLevel.Verbose: return LogLevel.Debug;
                case FtpTraceLevel.Info: return LogLevel.Information;
                case FtpTraceLevel.Warn: return LogLevel.Warning;
                case FtpTraceLevel.Error: return LogLevel.Error;
                default: return LogLevel.Debug;
            }
        }
    }
}
