/*
 * Sends the AcknowledgeCallback instrument command with no parameters and passes its string reply
 * to ThrowResultNOK, so Run returns nothing and reports problems only through that check.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class AcknowledgeCallbackCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public AcknowledgeCallbackCommand(Instrument instrument) : base(instrument, 194, "AcknowledgeCallback")
        {
        }

        public void Run()
        {
            DoRun();
        }

        protected override void HandleResult(DataValueString result)
        {
            ThrowResultNOK(result);
        }
    }
}
