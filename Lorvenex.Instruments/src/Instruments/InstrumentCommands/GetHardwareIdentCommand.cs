/*
 * Sends binary command 11 without payload bytes and hands the raw reply bytes to
 * HardwareIdentifier, which builds the result from them.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;

    internal class GetHardwareIdentCommand : InstrumentBinaryCommand<HardwareIdentifier>
    {
        public GetHardwareIdentCommand(Instrument instrument) : base(instrument, 11, "CCommandGetHardwareIdent")        
        {
        }

        public HardwareIdentifier Run()
        {
            return DoRunWithReturn(null);
        }

        protected override HardwareIdentifier GetResult(byte[] result)
        {
            return new HardwareIdentifier(result);
        }
    }
}
