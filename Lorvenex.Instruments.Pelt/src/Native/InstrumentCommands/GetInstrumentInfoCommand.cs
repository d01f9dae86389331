using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    /// <summary>
    /// This command requests the instrument a lot of information about itself, wrapped in an InstrumentProperties object.
    /// </summary>
    internal class GetInstrumentInfoCommand : DescriptionBasedPeltInstrumentCommand<InstrumentProperties, DataValueCollection>
    {
        public GetInstrumentInfoCommand() : base(new GetInstrumentInfoDescription())
        {

        }
        /// <summary>
        /// Unlike the firmware version, this asks the instrument itself, so it needs a live
        /// connection and may fail on I/O.
        /// </summary>
        protected override InstrumentProperties RunNative(NativePeltInstrument instrument, InstrumentEntry entry)
        {
            return instrument.GetInstrumentInfo();
        }
    }
}
