/*
 * Issues the DeleteManufacturerList command without parameters. Run returns nothing, and the
 * single string reply is handed to ThrowResultNOK as the only outcome check.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class DeleteManufacturerListCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public DeleteManufacturerListCommand(Instrument instrument) : base(instrument, 45, "DeleteManufacturerList")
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
