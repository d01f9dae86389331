/*
 * Deletes an organizer on the instrument, looked up either by name or by Guid.
 */
using System;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class DeleteOrganizerCommand : DescriptionBasedInstrumentXmlCommand<Tuple<Guid?, string>>
    {
        public DeleteOrganizerCommand(Instrument instrument)
            : base(instrument, new DeleteOrganizerDescription())
        {
        }

        public void Run(string name)
        {
            // The Guid slot is left null, so the description builds the parameters from the name
            // alone.
            DoRun(Description.GetParameterCollection(new Tuple<Guid?, string>(null, name)).Items.ToArray<DataValueBase>());
        }

        public void Run(Guid id)
        {
            // The name slot is left null, so the description builds the parameters from the Guid
            // alone.
            DoRun(Description.GetParameterCollection(new Tuple<Guid?, string>(id, null)).Items.ToArray<DataValueBase>());
        }
    }
}
