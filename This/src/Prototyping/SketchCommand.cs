/*
 * Pairs a command with a display header. Both constructors pick the header in order: the command's
 * own text, and otherwise the full type name of the command.
 */
using System.Windows.Input;
using This.Commands;
using This.Internal;

namespace This.Prototyping
{
    public class SketchCommand
    {
        public ICommand Command { get; set; }
        public string Header { get; set; }

        /// <summary>
        /// Takes the command from the binding. Here only RoutedUICommand.Text is tried; a
        /// HeaderedCommand's header is not read.
        /// </summary>
        public SketchCommand(CommandBinding commandBinding)
        {
            Guard.ThrowArgumentNullException(commandBinding);

            string header = null;
            this.Command = commandBinding.Command;
            
            if(Command is RoutedUICommand)
            {
                header = ((RoutedUICommand)Command).Text;
            }

            // An empty Text counts as missing too. A RoutedUICommand with Text "" therefore gets
            // the header "System.Windows.Input.RoutedUICommand".
            if(string.IsNullOrEmpty(header))
            {
                header = Command.GetType().ToString();
            }

            this.Header = header;
        }

        public SketchCommand(ICommand command)
        {
            Guard.ThrowArgumentNullException(command);

            string header = null;
            this.Command = command;
            
            // HeaderedCommand is checked before RoutedUICommand, so its Header wins if a type is
            // both.
            if(Command is HeaderedCommand)
            {
                header = ((HeaderedCommand)Command).Header;
            } else if (Command is RoutedUICommand)
            {
                header = ((RoutedUICommand)Command).Text;
            }

            if (string.IsNullOrEmpty(header))
            {
                header = Command.GetType().ToString();
            }

            this.Header = header;
        }
    }
}
