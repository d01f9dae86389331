/*
 * Reads the instrument's DHCP and network address settings with command 702 and maps the returned
 * "DHCP" collection onto a DHCPSettings object.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class NetworkGetDHCPCommand : InstrumentXmlCommand<DHCPSettings, DataValueCollection>
    {
        public NetworkGetDHCPCommand(Instrument instrument)
            : base(instrument, 702, "NetworkGetDHCP")
        {
        }

        public DHCPSettings Run()
        {
            return DoRun();
        }

        protected override DHCPSettings HandleResultReturn(DataValueCollection items)
        {
            // The Result string goes to ThrowResultNOK before any field is read, so a rejected
            // command is dealt with before parsing starts.
            this.ThrowResultNOK(items.GetItem<DataValueString>("Result"));

            DHCPSettings settings = new DHCPSettings();
            DataValueCollection collection = items.GetItem<DataValueCollection>("DHCP");
            // Without a DHCP collection an empty DHCPSettings is returned. Inside it, IsDHCP is
            // required because .Value is read on the nullable, while the string fields may be
            // null.
            if (collection != null)
            {
                settings.IsEnabled = collection.GetValueBool("IsDHCP").Value;
                settings.HostName = collection.GetValueString("HostName");
                settings.IPAddress = collection.GetValueString("IPAddress");
                settings.NetworkMask = collection.GetValueString("NetworkMask");
                settings.GatewayAddress = collection.GetValueString("GatewayAddress");
                settings.DNSAddress = collection.GetValueString("DNSAddress");
            }
            return settings;
        }
    }
}
