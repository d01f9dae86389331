/*
 * Binds the standard-infos description to an XML command that takes no argument and returns
 * StandardInfo entries parsed from a collection.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class GetStandardInfosCommand : DescriptionBasedInstrumentXmlCommand<StandardInfo[], DataValueCollection>
    {
        public GetStandardInfosCommand(Instrument instrument)
            : base(instrument, new GetStandardInfosDescription())
        {
        }
    }
}
