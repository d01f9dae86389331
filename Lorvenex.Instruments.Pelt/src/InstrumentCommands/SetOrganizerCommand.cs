/*
 * Binds the set-organizer description to an XML command whose argument holds an Organizer, a
 * string list and a Guid list.
 */
using System;
using System.Collections.Generic;
using Lorvenex.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class SetOrganizerCommand : DescriptionBasedInstrumentXmlCommand<Tuple<Organizer, List<string>, List<Guid>>>
    {
        public SetOrganizerCommand(Instrument instrument)
            : base(instrument, new SetOrganizerDescription())
        {
        }
    }
}
