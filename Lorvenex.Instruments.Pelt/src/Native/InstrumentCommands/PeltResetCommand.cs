/*
 * Resets a native instrument; it shares its description with the XML reset command and returns
 * nothing.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltResetCommand : DescriptionBasedPeltInstrumentCommand
    {
        public PeltResetCommand()
            : base(new ResetDescription())
        {
        }

        protected override void RunNative(NativePeltInstrument instrument, InstrumentEntry entry)
        {
            instrument.Reset();
        }
    }
}
