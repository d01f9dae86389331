/*
 * Binds the reset description to an XML command with neither an argument nor a result.
 */
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class ResetCommand : DescriptionBasedInstrumentXmlCommand
    {
        public ResetCommand(Instrument instrument)
            : base(instrument, new ResetDescription())
        {
        }
    }
}
