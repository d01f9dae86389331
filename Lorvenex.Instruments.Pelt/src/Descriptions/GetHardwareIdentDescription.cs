/*
 * Declares the hardware-ident command by binding its command code and name to the binary command
 * description base, adding no parsing of its own.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Classic.Descriptions;
using Lorvenex.Instruments.InstrumentCommands;

namespace Lorvenex.Instruments.Pelt.Descriptions
{
    class GetHardwareIdentDescription : ClassicBinaryCommandDescription
    {
        public GetHardwareIdentDescription()
            : base((int)InstrumentControlCommands.BYKCMD_GET_HARDWARE_IDENT,
                "CCommandGetHardwareIdent")
        {
        }
    }
}
