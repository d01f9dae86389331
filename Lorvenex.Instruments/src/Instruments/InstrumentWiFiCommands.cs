/*
 * Groups the Wi-Fi commands of one instrument behind a single command provider. Each action
 * fetches the matching command object from instrument.GetCommand and runs it. The configuration
 * command also receives the country list given at construction. SupportedXmlCommands yields six
 * new Wi-Fi command instances on each enumeration, and the binary, composite and nested-provider
 * lists are empty.
 */
using Lorvenex.Data;
using System.Collections.Generic;
using Lorvenex.Internal;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments
{
    public class InstrumentWiFiCommands : ICommandProvider
    {
        #region priv. vars.

        private Instrument instrument;
        /// <summary>
        /// Kept from the constructor and passed only to the configuration command.
        /// </summary>
        private IEnumerable<Country> countries;

        #endregion

        #region c'tor

        public InstrumentWiFiCommands(Instrument instrument, IEnumerable<Country> countries)
        {
            Guard.ThrowArgumentNullException(instrument);
            Guard.ThrowArgumentNullException(countries);

            this.instrument = instrument;
            this.countries = countries;
        }

        #endregion

        #region instance methods

        public virtual WiFiSettings GetConfiguration()
        {
            // The country list is passed to the command so the settings it returns can be built
            // from these countries.
            return instrument.GetCommand<InstrumentCommands.WiFiGetConfigurationCommand>().Run(countries);
        }

        public virtual void SetNetwork(WiFiSettings settings)
        {
            instrument.GetCommand<InstrumentCommands.WiFiSetNetworkCommand>().Run(settings);
        }

        public virtual void Enable(Country country)
        {
            // Same as Enable(country, false): it runs without forcing a start.
            instrument.GetCommand<InstrumentCommands.WiFiEnableCommand>().Run(country, false);
        }

        public virtual void Enable(Country country, bool forceStart)
        {
            instrument.GetCommand<InstrumentCommands.WiFiEnableCommand>().Run(country, forceStart);
        }

        public virtual void Disable()
        {
            instrument.GetCommand<InstrumentCommands.WiFiDisableCommand>().Run();
        }

        public virtual IEnumerable<WiFiNetworkInfo> ScanNetworks()
        {
            return instrument.GetCommand<InstrumentCommands.WiFiScanNetworksCommand>().Run();
        }

        public virtual WiFiState GetState()
        {
            return instrument.GetCommand<InstrumentCommands.WiFiGetStateCommand>().Run();
        }

        public virtual IEnumerable<InstrumentCommands.InstrumentXmlCommand> SupportedXmlCommands
        {
            get
            {
                // Because this is an iterator, each enumeration creates fresh command objects
                // bound to the same instrument, and callers do not share instances between
                // enumerations.
                yield return new InstrumentCommands.WiFiGetConfigurationCommand(instrument);
                yield return new InstrumentCommands.WiFiSetNetworkCommand(instrument);
                yield return new InstrumentCommands.WiFiEnableCommand(instrument);
                yield return new InstrumentCommands.WiFiDisableCommand(instrument);
                yield return new InstrumentCommands.WiFiScanNetworksCommand(instrument);
                yield return new InstrumentCommands.WiFiGetStateCommand(instrument);
            }
        }
        #endregion

        public virtual IEnumerable<InstrumentCommands.InstrumentBinaryCommand> SupportedBinaryCommands
        {
            get
            {
                // Empty sequences: this provider adds no binary commands, composite commands or
                // nested providers.
                yield break;
            }
        }

        public virtual IEnumerable<InstrumentCommands.InstrumentCompositeCommand> SupportedCompositeCommands
        {
            get
            {
                yield break;
            }
        }

        public virtual IEnumerable<ICommandProvider> SupportedProvider
        {
            get
            {
                yield break;
            }
        }
    }
}
