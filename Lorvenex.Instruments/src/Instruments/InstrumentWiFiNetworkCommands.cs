/*
 * Extends the general network command set with Wi-Fi: the constructor builds an
 * InstrumentWiFiCommands for the same instrument and countries. Its XML commands are listed ahead
 * of the base network commands, and it is reported as the only nested provider.
 */
using Lorvenex.Data;
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments
{
    public class InstrumentWiFiNetworkCommands : InstrumentNetworkCommands
    {

        #region properties
        
        public InstrumentWiFiCommands WiFi
        {
            get;
            private set;
        }
        #endregion

        #region c'tor

        public InstrumentWiFiNetworkCommands(Instrument instrument, IEnumerable<Country> countries)
            :base(instrument)
        {
            this.WiFi = new InstrumentWiFiCommands(instrument, countries);
        }

        #endregion

        #region instance methods

        public override IEnumerable<InstrumentCommands.InstrumentXmlCommand> SupportedXmlCommands
        {
            get
            {
                 // Wi-Fi commands come first, followed by the base class's network commands.
                 return this.WiFi.SupportedXmlCommands.Concat(base.SupportedXmlCommands);
            }
        }

        public override IEnumerable<ICommandProvider> SupportedProvider
        {
            get
            {
                // Yields only WiFi and does not include base.SupportedProvider.
                yield return WiFi;
            }
        }
        #endregion
    }
}
