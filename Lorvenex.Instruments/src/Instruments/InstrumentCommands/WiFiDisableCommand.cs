/*
 * Turns Wi-Fi off with command 721 and checks the reply string with ThrowResultNOK.
 */
using System.Threading;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class WiFiDisableCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public WiFiDisableCommand(Instrument instrument)
            : base(instrument, 721, "WiFiDisable")
        {
        }

        public void Run()
        {
            DoRun();
            // Run blocks the calling thread for one second after the command completes, before
            // returning.
            Thread.Sleep(1000);
        }

        protected override void HandleResult(DataValueString result)
        {
            this.ThrowResultNOK(result);
        }
    }
}
