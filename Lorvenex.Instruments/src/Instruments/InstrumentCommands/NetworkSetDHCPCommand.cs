/*
 * Sends the DHCP flag and any non-empty address fields of a DHCPSettings object as command 703 and
 * passes the single result string to ThrowResultNOK.
 */
using System;
using System.Collections.Generic;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class NetworkSetDHCPCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public NetworkSetDHCPCommand(Instrument instrument)
            : base(instrument, 703, "NetworkSetDHCP")
        {
        }

        /// <summary>
        /// The four address parameters are listed as optional, matching Run, which passes null in
        /// their place when the value is null or empty.
        /// </summary>
        internal override List<String> OptionalParameters
        {
            get { return new List<String>(new String[] { "IPAddress", "NetworkMask", "GatewayAddress", "DNSAddress" }); }
        }

        public void Run(DHCPSettings settings)
        {
            // settings is read field by field below, so it is guarded first.
            Internal.Guard.ThrowArgumentNullException(settings);

            // IsDHCP is the only parameter that is always sent. For example, enabling DHCP with no
            // addresses set passes IsDHCP followed by four null entries.
            DoRun(new ParameterBool("IsDHCP", settings.IsEnabled),
                !String.IsNullOrEmpty(settings.IPAddress) ? new ParameterString("IPAddress", settings.IPAddress) : null,
                !String.IsNullOrEmpty(settings.NetworkMask) ? new ParameterString("NetworkMask", settings.NetworkMask) : null,
                !String.IsNullOrEmpty(settings.GatewayAddress) ? new ParameterString("GatewayAddress", settings.GatewayAddress) : null,
                !String.IsNullOrEmpty(settings.DNSAddress) ? new ParameterString("DNSAddress", settings.DNSAddress) : null);
        }

        protected override void HandleResult(DataValueString result)
        {
            this.ThrowResultNOK(result);
        }
    }
}
