/*
 * XML execute command 724, "WiFiSetNetwork", which sends network settings to the instrument. Run
 * checks settings and its SSID, then passes SSID, security, channel, password and an optional
 * country to the base DoRun in that order. HandleResult raises on a not-OK result string.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class WiFiSetNetworkCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public WiFiSetNetworkCommand(Instrument instrument) : base(instrument, 724, "WiFiSetNetwork")
        { }

        public void Run(WiFiSettings settings)
        {
            Guard.ThrowArgumentNullException(settings);
            Guard.ThrowArgumentNullException(settings.SSID);
            // The parameters are sent in this fixed order after the two null checks.
            DoRun(
                new ParameterString("SSID", settings.SSID),
                EnumOperations.GetParameterFromEnum("Security", settings.Security),
                new ParameterInt32("Channel", settings.Channel),
                new ParameterString("Password", settings.Password),
                settings.Country != null ? Instrument.UserTypes.GetParameter("Country", settings.Country) : null
            );
        }

        protected override void HandleResult(DataValueString result)
        {
            ThrowResultNOK(result);
        }
    }
}
