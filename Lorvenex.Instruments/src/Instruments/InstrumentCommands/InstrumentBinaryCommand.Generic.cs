/*
 * Adds a typed result to binary commands. DoRunWithReturn sends through the base DoRunInternal and
 * hands the reply bytes to the subclass's GetResult. InternalConvertResult applies the same
 * GetResult to a given byte array without sending anything.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Diagnostics;
using Lorvenex.Logging;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public abstract class InstrumentBinaryCommand<T> : InstrumentBinaryCommand
    {
        protected InstrumentBinaryCommand(Instrument instrument, int commandId, string name) : base(instrument, commandId, name)
        {
        }

        protected T DoRunWithReturn(byte[] parameter = null)
        {
            return DoRunInternal(parameter, (r) => GetResult(r));
        }

        protected abstract T GetResult(byte[] result);

        public override object InternalConvertResult(byte[] input)
        {
            return GetResult(input);
        }
    }
}
