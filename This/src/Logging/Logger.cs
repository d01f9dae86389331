using System;
using System.Diagnostics;

namespace This.Logging {
    /// <summary>
    /// Logger Klasse
    /// </summary>
    internal static class Logger {
        /// <summary>
        /// Set only in the static constructor, so every static call below goes to the trace logger.
        /// </summary>
        public static ILoggerFacade DefaultLogger { get; private set; }

        static Logger() {
            DefaultLogger = new TraceLoggerFacade();
        }

        /// <summary>
        /// Allgemeine Logging Funktion für Strings
        /// </summary>
        /// <param name="message">der zu protokollierende Text</param>
        public static void Log(string message, LoggingCategory category, LoggingPriority priority) {
            Logger.DefaultLogger.Log(message, category, priority);
        }

        /// <summary>
        /// Zeile mit dem Typ Debug protokollieren
        /// </summary>
        public static void Debug(string message) {
            // Priority is always None for these shortcuts.
            Logger.DefaultLogger.Log(message, LoggingCategory.Debug, LoggingPriority.None);
        }

        /// <summary>
        /// Zeile mit dem Typ Warning protokollieren
        /// </summary>
        /// <param name="message">zu schreibende Zeile die als Warnung gekennzeichnet wird</param>
        public static void Warn(string message) {
            Logger.DefaultLogger.Log(message, LoggingCategory.Warn, LoggingPriority.None);
        }

        /// <summary>
        /// Zeile mit dem Typ Info protokollieren
        /// </summary>
        /// <param name="message">zu schreibende Zeile die wichtig innerhalb eines Verfahrensablaufs ist</param>
        public static void Info(string message) {
            Logger.DefaultLogger.Log(message, LoggingCategory.Info, LoggingPriority.None);
        }

        /// <summary>
        /// Zeile mit dem Typ Exception protokollieren
        /// </summary>
        /// <param name="message">zu schreibender Meldungstext in Zusammenhang mit einer aufgetretenen Exception</param>
        /// <param name="e">Exceptioninformation</param>
        public static void Exception(string message, Exception e) {
            // With a null exception only the message is logged; otherwise the full exception text
            // follows on a new line.
            string s = message;
            if (e != null) {
                s = s + "\n" + e.ToString();
            }
            Logger.DefaultLogger.Log(s, LoggingCategory.Exception, LoggingPriority.None);
        }
    }
}
