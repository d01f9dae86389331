using System;
using System.IO;
using Microsoft.Extensions.Logging;
using Serilog;
using Serilog.Extensions.Logging;

namespace Lorvenex.Logging
{
    /// <summary>
    /// Registers a Serilog backed factory with the LoggerManager: entries go to a daily file
    /// under the local application data folder, named after the running program.
    /// </summary>
    public static class SerilogLoggerManager
    {
        public static void Configure()
        {
            var name = AppDomain.CurrentDomain.FriendlyName;
            var path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Lorvenex", "Logs", name, name + "-.log");

            var serilogLogger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.File(path, rollingInterval: RollingInterval.Day)
                .CreateLogger();

            LoggerManager.RegisterFactory(new SerilogLoggerFactory(serilogLogger, true));
        }
    }
}
