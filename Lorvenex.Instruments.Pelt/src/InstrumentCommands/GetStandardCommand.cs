/*
 * Binds the get-standard description to an XML command that takes a StandardInfo and returns the
 * corresponding Standard.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class GetStandardCommand : DescriptionBasedInstrumentXmlCommand<Standard, Standard, StandardInfo>
    {
        public GetStandardCommand(Instrument instrument)
            : base(instrument, new GetStandardDescription())
        {
        }
    }
}
