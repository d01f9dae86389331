/*
 * Issues the DeleteJobList command without parameters. Run returns nothing, and the single string
 * reply goes to ThrowResultNOK as the only outcome check.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class DeleteJobListCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public DeleteJobListCommand(Instrument instrument) : base(instrument, 41, "DeleteJobList")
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
