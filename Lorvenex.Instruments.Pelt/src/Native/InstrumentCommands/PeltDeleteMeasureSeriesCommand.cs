/*
 * Turns the parsed tuple into a MeasureSeriesInfo and passes it to DeleteTestserie. The string and
 * DateTimeOffset go to the MeasureSeriesInfo constructor, and the int becomes its Id.
 */
using System;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltDeleteMeasureSeriesCommand : DescriptionBasedPeltInstrumentCommand<Tuple<string, DateTimeOffset, int>>
    {
        public PeltDeleteMeasureSeriesCommand()
            : base(new DeleteMeasureSeriesDescription())
        {

        }

        protected override void RunNative(NativePeltInstrument instrument, InstrumentEntry entry, Tuple<string, DateTimeOffset, int> argument)
        {
            // In an unchecked context the cast to short keeps only the low 16 bits, so an Item3 of
            // 70000 arrives as 4464.
            instrument.DeleteTestserie(new MeasureSeriesInfo(argument.Item1, argument.Item2)
            {
                Id = (short)argument.Item3
            });
        }
    }
}
