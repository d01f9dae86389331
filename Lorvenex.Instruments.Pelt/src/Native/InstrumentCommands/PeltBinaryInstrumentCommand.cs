/*
 * Generic root of the binary commands. It stores an immutable CommandId and Name and gives
 * RunNative a default that returns null, so a subclass that does not override it yields no reply
 * bytes.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal abstract class PeltBinaryInstrumentCommand<T> : IPeltInstrumentCommand where T : NativePeltInstrument
    {
        public int CommandId { get; }
        public string Name { get; }
        protected PeltBinaryInstrumentCommand(int commandId, string name)
        {
            CommandId = commandId;
            Name = name;
        }

        internal virtual byte[] RunNative(NativePeltInstrument instrument, InstrumentEntry entry, byte[] data)
        {
            return null;
        }
    }
}
