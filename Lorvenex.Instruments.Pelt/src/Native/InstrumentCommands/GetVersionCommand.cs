/*
 * Lists the version binary command with the CommandId and Name supplied by a new
 * GetVersionDescription, kept by the base as Description. Its RunNative override takes the place
 * of the base default that returns null.
 */
using System;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    // Not Implement, only listed.
    internal class GetVersionCommand : DescriptionBasedPeltBinaryInstrumentCommand
    {
        public GetVersionCommand() : base(new GetVersionDescription())
        {

        }

        internal override byte[] RunNative(NativePeltInstrument instrument, InstrumentEntry entry, byte[] data)
        {
            throw new NotImplementedException($"The binary command {CommandId} is not supported by this instrument.");
        }
    }
}
