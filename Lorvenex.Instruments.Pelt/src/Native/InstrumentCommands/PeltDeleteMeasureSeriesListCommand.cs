/*
 * Runs the delete-measure-series-list command directly against a native instrument, using the same
 * description type as the XML command. Each tuple in the argument is turned into a
 * MeasureSeriesInfo, and the whole list is deleted in one call.
 */
using System;
using System.Collections.Generic;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltDeleteMeasureSeriesListCommand : DescriptionBasedPeltInstrumentCommand<List<Tuple<string, DateTimeOffset, int>>>
    {
        public PeltDeleteMeasureSeriesListCommand()
            : base(new DeleteMeasureSeriesListDescription())
        {
        }

        protected override void RunNative(NativePeltInstrument instrument, InstrumentEntry entry, List<Tuple<string, DateTimeOffset, int>> argument)
        {
            var testseriesInfoList = new List<MeasureSeriesInfo>();
            foreach (var tuple in argument)
            {
                // The id is narrowed from int to short. Outside the short range the value wraps
                // unless overflow checking is enabled; for example, 70000 becomes 4464. A null
                // argument makes the foreach throw.
                testseriesInfoList.Add(new MeasureSeriesInfo(tuple.Item1, tuple.Item2)
                {
                    Id = (short)tuple.Item3
                });
            }

            // ReSharper disable once PossibleNullReferenceException
            instrument.DeleteTestseries(testseriesInfoList);
        }
    }
}
