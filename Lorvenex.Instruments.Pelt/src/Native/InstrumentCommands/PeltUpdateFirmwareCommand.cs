/*
 * Sends a firmware image, given as a byte array, to a native instrument; it shares its description
 * with the XML firmware command.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltUpdateFirmwareCommand : DescriptionBasedPeltInstrumentCommand<byte[]>
    {
        public PeltUpdateFirmwareCommand()
            : base(new UpdateFirmwareDescription())
        {
        }

        protected override void RunNative(NativePeltInstrument instrument, InstrumentEntry entry, byte[] argument)
        {
            instrument.UpdateFirmware(argument);
        }
    }
}
