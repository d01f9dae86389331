/*
 * Binds the organizer-infos description to an XML command that takes no argument and returns
 * OrganizerInfo entries parsed from a collection.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class GetOrganizerInfosCommand : DescriptionBasedInstrumentXmlCommand<OrganizerInfo[], DataValueCollection>
    {
        public GetOrganizerInfosCommand(Instrument instrument)
            : base(instrument, new GetOrganizerInfosDescription())
        {
        }
    }
}
