/*
 * Runs delete-standard against a native instrument, turning the (id?, name) argument into a
 * StandardInfo.
 */
using System;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltDeleteStandardCommand : DescriptionBasedPeltInstrumentCommand<Tuple<int?, string>>
    {
        public PeltDeleteStandardCommand()
            : base(new DeleteStandardDescription())
        {
        }

        protected override void RunNative(NativePeltInstrument instrument, InstrumentEntry entry, Tuple<int?, string> argument)
        {
            // A missing name becomes an empty string and a missing id becomes 0. A negative id
            // wraps when cast to uint; for example, -1 becomes 4294967295.
            instrument.DeleteStandard(new StandardInfo(argument.Item2 ?? string.Empty)
            {
                Id = (uint)(argument.Item1 ?? 0)
            });
        }
    }
}
