/*
 * Stores a new identification string on the instrument. It pairs with GetIdentificationCommand,
 * which reads the same Identification key.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class SetIdentificationCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public SetIdentificationCommand(Instrument instrument) : base(instrument, 531, "SetIdentification")
        {
        }

        public void Run(string identification)
        {
            // A null identification goes to the guard before any parameter is built or sent.
            Guard.ThrowArgumentNullException(identification);
            DoRun(new ParameterString("Identification", identification));
        }

        protected override void HandleResult(DataValueString result)
        {
            ThrowResultNOK(result);
        }
    }
}
