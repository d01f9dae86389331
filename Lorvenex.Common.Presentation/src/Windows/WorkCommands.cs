/*
 * Defines the work-related routed UI commands, each created once in the static constructor. The
 * first argument is the display text and the second is the command name, so RunAll shows "Run
 * all". Every command registers AppCommands as its owner type.
 */
using System.Windows.Input;

namespace Lorvenex.Windows
{
    public static class WorkCommands
    {
		public static RoutedUICommand Measure { get; }

		public static RoutedUICommand Run { get; }

		public static RoutedUICommand RunAll { get; }

		public static RoutedUICommand Stop { get; }

		public static RoutedUICommand Cancel { get; }

		public static RoutedUICommand SaveSnapshot { get; }

		static WorkCommands()
		{
			Measure = new RoutedUICommand("Measure", "Measure", typeof(AppCommands));
			Run = new RoutedUICommand("Run", "Run", typeof(AppCommands));
			RunAll = new RoutedUICommand("Run all", "RunAll", typeof(AppCommands));
			Stop = new RoutedUICommand("Stop", "Stop", typeof(AppCommands));
			Cancel = new RoutedUICommand("Cancel", "Cancel", typeof(AppCommands));
			SaveSnapshot = new RoutedUICommand("SaveSnapshot", "SaveSnapshot", typeof(AppCommands));
		}
	}
}
