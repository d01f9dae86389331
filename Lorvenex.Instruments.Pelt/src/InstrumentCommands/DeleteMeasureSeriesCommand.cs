/*
 * Binds the delete-measure-series description to an XML command whose Run takes a (string,
 * DateTimeOffset, int) tuple and returns nothing.
 */
using System;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class DeleteMeasureSeriesCommand : DescriptionBasedInstrumentXmlCommand<Tuple<string, DateTimeOffset, int>>
    {
        public DeleteMeasureSeriesCommand(Instrument instrument)
            : base(instrument, new DeleteMeasureSeriesDescription())
        {
        }
    }
}
