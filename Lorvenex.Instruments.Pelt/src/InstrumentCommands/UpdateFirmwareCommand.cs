/*
 * Binds the firmware-update description to an XML command that takes the firmware image as a byte
 * array.
 */
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.InstrumentCommands
{
    internal class UpdateFirmwareCommand : DescriptionBasedInstrumentXmlCommand<byte[]>
    {
        public UpdateFirmwareCommand(Instrument instrument)
            : base(instrument, new UpdateFirmwareDescription())
        {
        }
    }
}
