/*
 * Deletes a standard on the instrument, looked up either by name or by numeric id.
 */
using System;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class DeleteStandardCommand : DescriptionBasedInstrumentXmlCommand<Tuple<int?, string>>
    {
        public DeleteStandardCommand(Instrument instrument)
            : base(instrument, new DeleteStandardDescription())
        {
        }

        public void Run(string name)
        {
            // The id slot is left null, so the description builds the parameters from the name
            // alone.
            DoRun(Description.GetParameterCollection(new Tuple<int?, string>(null, name)).Items.ToArray<DataValueBase>());
        }

        public void Run(int id)
        {
            // The name slot is left null, so the description builds the parameters from the id
            // alone.
            DoRun(Description.GetParameterCollection(new Tuple<int?, string>(id, null)).Items.ToArray<DataValueBase>());
        }
    }
}
