/*
 * Binds the delete-measure-series-list description to an XML command whose Run takes a list of
 * (string, DateTimeOffset, int) tuples and returns nothing.
 */
using System;
using System.Collections.Generic;
using Lorvenex.Instruments.InstrumentCommands;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class DeleteMeasureSeriesListCommand : DescriptionBasedInstrumentXmlCommand<List<Tuple<string, DateTimeOffset, int>>>
    {
        public DeleteMeasureSeriesListCommand(Instrument instrument)
            : base(instrument, new DeleteMeasureSeriesListDescription())
        {
        }
    }
}
