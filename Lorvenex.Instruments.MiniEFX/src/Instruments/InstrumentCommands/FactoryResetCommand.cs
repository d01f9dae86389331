/*
 * Sends FactoryReset with no parameters and passes the reply's status string to ThrowResultNOK.
 * Run returns nothing to the caller.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Data;
using Lorvenex.Instruments.Hardware;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class FactoryResetCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public FactoryResetCommand(Instrument instrument)
            : base(instrument, 89, "FactoryReset")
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
