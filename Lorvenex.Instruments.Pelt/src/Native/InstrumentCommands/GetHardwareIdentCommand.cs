/*
 * Registers the hardware ident binary command under the id and name taken from a new
 * GetHardwareIdentDescription. CommandId is get-only, so it always matches that description, and
 * RunNative overrides the null-returning default of PeltBinaryInstrumentCommand.
 */
using System;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    // Not Implement, only listed.
    internal class GetHardwareIdentCommand : DescriptionBasedPeltBinaryInstrumentCommand
    {
        public GetHardwareIdentCommand() : base(new GetHardwareIdentDescription())
        {
        }
        internal override byte[] RunNative(NativePeltInstrument instrument, InstrumentEntry entry, byte[] data)
        {
            throw new NotImplementedException($"The binary command {CommandId} is not supported by this instrument.");
        }
    }
}
