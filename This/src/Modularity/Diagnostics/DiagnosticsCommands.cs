/*
 * Shared RoutedUICommands for the diagnostics views, each created once in the static constructor
 * with display text, command name and owner type. ExpandDetails is registered with
 * ActivationDiagnosticsViewModel as its owner and is exposed as RoutedUICommand; the other
 * commands are exposed as ICommand.
 */
using System.Windows.Input;

namespace This.Modularity.Diagnostics {
    public static class DiagnosticsCommands {
        static DiagnosticsCommands() {
            Activate = new RoutedUICommand("Activate", "Activate", typeof(DiagnosticsCommands));
            Deactivate = new RoutedUICommand("Deactivate", "Deactivate", typeof(DiagnosticsCommands));
            CopyToClipboard = new RoutedUICommand("Copy To Clipboard", "CopyToClipboard", typeof(DiagnosticsCommands));
            RunGarbageCollector = new RoutedUICommand("Run GarbageCollector", "RunGarbageCollector", typeof(DiagnosticsCommands));
            ExpandDetails = new RoutedUICommand("ExpandDetails", "ExpandDetails", typeof(ActivationDiagnosticsViewModel));
        }

        public static ICommand Activate { get; private set; }

        public static ICommand Deactivate { get; private set; }

        public static ICommand CopyToClipboard { get; private set; }

        public static ICommand RunGarbageCollector { get; private set; }

        public static RoutedUICommand ExpandDetails { get; private set; }
    }
}
