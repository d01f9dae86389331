/*
 * Asks the instrument for its MAC address with command 700 and returns the MACAddress string,
 * after the Result item is passed to ThrowResultNOK.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class NetworkGetMACAddressCommand : InstrumentXmlCommand<String, DataValueCollection>
    {
        public NetworkGetMACAddressCommand(Instrument instrument)
            : base(instrument, 700, "NetworkGetMACAddress")
        {
        }

        public String Run()
        {
            return DoRun();
        }

        protected override String HandleResultReturn(DataValueCollection items)
        {
            this.ThrowResultNOK(items.GetItem<DataValueString>("Result"));

            // Plain lookup: a missing MACAddress yields null rather than an exception.
            return items.GetValueString("MACAddress");
        }
    }
}
