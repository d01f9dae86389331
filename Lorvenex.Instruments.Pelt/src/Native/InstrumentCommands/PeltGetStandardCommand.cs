/*
 * Fetches one standard from a native instrument, using the StandardInfo argument to choose which
 * one.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltGetStandardCommand : DescriptionBasedPeltInstrumentCommand<Standard, Standard, StandardInfo>
    {
        public PeltGetStandardCommand()
            : base(new GetStandardDescription())
        {
        }

        protected override Standard RunNative(NativePeltInstrument instrument, InstrumentEntry entry, StandardInfo standardInfo)
        {
            return instrument.GetStandard(standardInfo);
        }
    }
}
