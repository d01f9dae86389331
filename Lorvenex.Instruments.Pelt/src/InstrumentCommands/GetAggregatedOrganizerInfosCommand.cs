/*
 * Binds the aggregated-organizer-infos description to an XML command that takes no argument and
 * returns an OrganizerInfo array parsed from a DataValueCollection.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class GetAggregatedOrganizerInfosCommand : DescriptionBasedInstrumentXmlCommand<OrganizerInfo[], DataValueCollection>
    {
        public GetAggregatedOrganizerInfosCommand(Instrument instrument)
            : base(instrument, new GetAggregatedOrganizerInfosDescription())
        {
        }
    }
}
