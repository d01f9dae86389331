/*
 * Defines three routed UI commands that any view in the application can bind to. They are created
 * in the static constructor, so each exists once and is ready before any of the properties is
 * first read.
 */
using System.Windows.Input;

namespace Lorvenex.Instruments.Diagnostics.Common
{
    internal static class AppCommands
    {
        public static RoutedUICommand ShowTraceWindow { get; private set; }
        public static RoutedUICommand ShowUartLoggerWindow { get; private set; }
        public static RoutedUICommand SelectUartLoggerLoggingDirectory { get; private set; }

        static AppCommands()
        {
            ShowTraceWindow = new RoutedUICommand(nameof(ShowTraceWindow), nameof(ShowTraceWindow), typeof(AppCommands));
            ShowUartLoggerWindow = new RoutedUICommand(nameof(ShowUartLoggerWindow), nameof(ShowUartLoggerWindow), typeof(AppCommands));
            // Only this command gets a readable text label. The other two reuse their property
            // name as their text.
            SelectUartLoggerLoggingDirectory = new RoutedUICommand("Select Log Directory", nameof(SelectUartLoggerLoggingDirectory), typeof(AppCommands));
        }
    }
}
