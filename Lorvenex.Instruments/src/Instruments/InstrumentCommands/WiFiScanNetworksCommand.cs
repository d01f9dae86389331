/*
 * XML command 722, "WiFiScanNetworks", which returns the networks the instrument sees. Run calls
 * the base DoRun, and the reply comes back as a DataValueCollection through the HandleResultReturn
 * override. That override checks "Result" first, then turns each child collection under "Networks"
 * into a WiFiNetworkInfo. A missing signal strength or channel becomes 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class WiFiScanNetworksCommand : InstrumentXmlCommand<IEnumerable<WiFiNetworkInfo>, DataValueCollection>
    {
        public WiFiScanNetworksCommand(Instrument instrument) : base(instrument, 722, "WiFiScanNetworks")
        {
        }

        public IEnumerable<WiFiNetworkInfo> Run()
        {
            return DoRun();
        }

        protected override IEnumerable<WiFiNetworkInfo> HandleResultReturn(DataValueCollection items)
        {
            // Checked before reading "Networks", so a failed scan raises instead of returning a
            // partial list.
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            // OfType skips children that are not collections. ToList converts everything once, so
            // enumerating the result later does not repeat Convert.
            return items.GetItem<DataValueCollection>("Networks").Items.OfType<DataValueCollection>().Select(Convert).ToList();
        }

        private WiFiNetworkInfo Convert(DataValueCollection collection)
        {
            return new WiFiNetworkInfo
            {
                Name = collection.Name,
                Security = collection.GetItem<DataValueEnum>("Security").GetEnum<WiFiSecurity>(),
                SignalStrength = GetValue(collection.GetValueInt32("SignalStrength")),
                Channel = GetValue(collection.GetValueInt32("Channel")),
            };
        }

        /// <summary>
        /// Absent values become 0, so a reported 0 and a missing value cannot be told apart.
        /// </summary>
        private int GetValue(int? value)
        {
            if (!value.HasValue) { return 0; }
            return value.Value;
        }
    }
}
