/*
 * Registers the installed app info binary command with the id and name read from a new
 * GetInstalledAppInfoDescription, which the base class also keeps as Description. RunNative
 * replaces the default that returns null.
 */
using System;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    // Not Implement, only listed.
    internal class GetInstalledAppInfoCommand : DescriptionBasedPeltBinaryInstrumentCommand
    {
        public GetInstalledAppInfoCommand() : base(new GetInstalledAppInfoDescription())
        {

        }

        internal override byte[] RunNative(NativePeltInstrument instrument, InstrumentEntry entry, byte[] data)
        {
            throw new NotImplementedException($"The binary command {CommandId} is not supported by this instrument.");
        }
    }
}
