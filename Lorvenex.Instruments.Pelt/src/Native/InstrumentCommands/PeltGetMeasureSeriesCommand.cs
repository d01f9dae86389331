/*
 * Fetches one measure series from a native instrument, using the MeasureSeriesInfo argument to
 * choose which one.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltGetMeasureSeriesCommand : DescriptionBasedPeltInstrumentCommand<MeasureSeries, MeasureSeries, MeasureSeriesInfo>
    {
        public PeltGetMeasureSeriesCommand()
            : base(new GetMeasureSeriesDescription())
        {
        }

        protected override MeasureSeries RunNative(NativePeltInstrument instrument, InstrumentEntry entry, MeasureSeriesInfo testseriesInfo)
        {
            // The info is passed to the instrument unchanged, and its result is returned as is.
            return instrument.GetTestserie(testseriesInfo);
        }
    }
}
