/*
 * Wraps an existing composite command, reusing its instrument and name for the base and keeping
 * the wrapped command in Command; MakeReady does nothing.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    public class GenericInstrumentCompositeCommand : InstrumentCompositeCommand
    {
        public InstrumentCompositeCommand Command { get; private set; }

        public GenericInstrumentCompositeCommand(InstrumentCompositeCommand command)
            : base(command.Instrument, command.Name)
        {
            this.Command = command;
        }

        /// <summary>
        /// Makes the command ready to implement.
        /// </summary>
        public void MakeReady()
        {

        }
    }
}
