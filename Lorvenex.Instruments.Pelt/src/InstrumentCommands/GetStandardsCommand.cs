/*
 * Binds the get-standards description to an XML command that takes no argument and returns a
 * StandardGroup.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class GetStandardsCommand : DescriptionBasedInstrumentXmlCommand<StandardGroup, StandardGroup>
    {
        public GetStandardsCommand(Instrument instrument)
            : base(instrument, new GetStandardsDescription())
        {
        }
    }
}
