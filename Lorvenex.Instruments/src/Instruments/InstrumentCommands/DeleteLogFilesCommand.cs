/*
 * Sends the DeleteLogFiles XML execute command, id 0x22, to the instrument; Run takes no
 * arguments, and HandleResult passes the string result on to ThrowResultNOK.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using Lorvenex.Data;
    using Lorvenex.Data.Communication;

    internal class DeleteLogFilesCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public DeleteLogFilesCommand(Instrument instrument)
            : base(instrument, 0x22, "DeleteLogFiles")
        {
        }

        public void Run()
        {
            this.DoRun();
        }

        protected override void HandleResult(DataValueString result)
        {
            this.ThrowResultNOK(result);
        }
    }
}
