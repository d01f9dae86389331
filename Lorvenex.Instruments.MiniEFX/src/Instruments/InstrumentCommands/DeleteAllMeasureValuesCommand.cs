/*
 * Sends DeleteAllMeasureValues with no parameters and passes the reply's status string to
 * ThrowResultNOK.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Data;
using Lorvenex.Instruments.Hardware;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class DeleteAllMeasureValuesCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public DeleteAllMeasureValuesCommand(Instrument instrument)
            : base(instrument, 180, "DeleteAllMeasureValues")
        {
        }

        public void Run()
        {
            DoRun();
        }

        /// <summary>
        /// The execute-command base gives this method a single status string, not a collection, so
        /// the string goes straight to the status check.
        /// </summary>
        protected override void HandleResult(DataValueString result)
        {
            ThrowResultNOK(result);
        }
    }
}
