/*
 * A command with no wire id of its own: it passes -1 as the command id and adds nothing else.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    public class InstrumentCompositeCommand : InstrumentCommand
    {
        public InstrumentCompositeCommand(Instrument instrument, string name)
            : base(instrument, -1, name)
        {
        }
    }
}
