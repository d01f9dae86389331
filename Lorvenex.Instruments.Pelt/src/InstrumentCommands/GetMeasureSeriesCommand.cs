/*
 * Binds the get-measure-series description to an XML command that takes a MeasureSeriesInfo and
 * returns the matching MeasureSeries.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class GetMeasureSeriesCommand : DescriptionBasedInstrumentXmlCommand<MeasureSeries, MeasureSeries, MeasureSeriesInfo>
    {
        public GetMeasureSeriesCommand(Instrument instrument)
            : base(instrument, new GetMeasureSeriesDescription())
        {
        }
    }
}
