/*
 * Sends the DeleteRegisterDump XML execute command, id 0x10, to the instrument; Run takes no
 * arguments, and HandleResult hands the returned string to ThrowResultNOK for checking.
 */
namespace Lorvenex.Instruments.InstrumentCommands
{
    using System.Diagnostics.CodeAnalysis;

    using Lorvenex.Data;
    using Lorvenex.Data.Xml;

    internal class DeleteRegisterDumpCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public DeleteRegisterDumpCommand(Instrument instrument)
            : base(instrument, 0x10, "DeleteRegisterDump")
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
