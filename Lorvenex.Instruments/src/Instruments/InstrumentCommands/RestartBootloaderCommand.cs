/*
 * Sends binary command 22 to restart the instrument into its bootloader, and can optionally wait
 * for the connection to come back.
 */
using System;
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class RestartBootloaderCommand : InstrumentBinaryCommand
    {
        public RestartBootloaderCommand(Instrument instrument) :
            base(instrument, 22, "CCommandRestartBootloader")
        {
        }

        public void Run()
        {
            this.DoRun(null);
        }

        public Boolean Run(TimeSpan timeout)
        {
            // The current session is read before the restart is sent and handed to
            // WaitForReconnect with the timeout; the Boolean from that wait is returned.
            InstrumentConnectionSession session = Instrument.GetCurrentConnectionSession();
            this.DoRun(null);
            return Instrument.WaitForReconnect(timeout, session);
        }
    }
}
