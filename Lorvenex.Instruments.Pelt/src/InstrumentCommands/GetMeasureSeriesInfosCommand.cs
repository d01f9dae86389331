/*
 * Binds the measure-series-infos description to an XML command that takes no argument and returns
 * MeasureSeriesInfo entries parsed from a collection.
 */
using Lorvenex.Data;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class GetMeasureSeriesInfosCommand : DescriptionBasedInstrumentXmlCommand<MeasureSeriesInfo[], DataValueCollection>
    {
        public GetMeasureSeriesInfosCommand(Instrument instrument)
            : base(instrument, new GetMeasureSeriesInfosDescription())
        {
        }
    }
}
