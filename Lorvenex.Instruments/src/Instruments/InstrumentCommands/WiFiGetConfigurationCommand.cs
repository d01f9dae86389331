/*
 * Reads the Wi-Fi configuration with command 723 into WiFiSettings, including the stored SSID
 * history entries. The caller supplies the known countries, which DoRun passes through to
 * HandleResultReturn so the country name in the reply can be matched to a Country object. Result
 * is handed to ThrowResultNOK before anything is parsed, and a missing WiFi collection yields an
 * empty WiFiSettings.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class WiFiGetConfigurationCommand : InstrumentXmlCommand<WiFiSettings, DataValueCollection, IEnumerable<Country>>
    {
        public WiFiGetConfigurationCommand(Instrument instrument)
            : base(instrument, 723, "WiFiGetConfiguration")
        {
        }

        public WiFiSettings Run(IEnumerable<Country> countries)
        {
            // countries must be non-null because HandleResultReturn searches it.
            Guard.ThrowArgumentNullException(countries);
            return DoRun(countries);
        }

        protected override WiFiSettings HandleResultReturn(DataValueCollection items, IEnumerable<Country> countries)
        {
            this.ThrowResultNOK(items.GetItem<DataValueString>("Result"));

            WiFiSettings settings = new WiFiSettings();
            var collection = items.GetItem<DataValueCollection>("WiFi");
            if (collection != null)
            {
                // IsEnabled and Channel are required: .Value on their nullable lookups fails if
                // either is absent, while SSID and Password may come back null.
                settings.IsEnabled = collection.GetValueBool("IsEnabled").Value;
                settings.SSID = collection.GetValueString("SSID");
                settings.Channel = collection.GetValueInt32("Channel").Value;
                settings.Password = collection.GetValueString("Password");
                settings.Security = EnumOperations.GetEnum<WiFiSecurity>(collection.GetItem<DataValueEnum>("Security"));
                var countryName = collection.GetValueEnumAsString("Country");
                if (!string.IsNullOrEmpty(countryName))
                {
                    // Matches by exact Name. An unknown name leaves Country null, and an empty
                    // name skips the search.
                    settings.Country = countries.FirstOrDefault(c => c.Name == countryName);
                }

                var history = collection.GetItem<DataValueCollection>("SSID_History");
                if(history != null)
                {
                    var wifiHistories = new List<WiFiHistory>();
                    // The foreach casts each SSID_History child to DataValueCollection, so a child
                    // of another type fails the cast. Each entry's Id must be set, because
                    // Id.Value is read.
                    foreach (DataValueCollection wiFiHistoryCollection in history.Items)
                    {
                        var wiFiHistory = new WiFiHistory()
                        {
                            SSID_Entry_Id = wiFiHistoryCollection.Id.Value,
                            SSID = wiFiHistoryCollection.GetValueString("SSID"),
                            Password = wiFiHistoryCollection.GetValueString("Password"),
                            Security = EnumOperations.GetEnum<WiFiSecurity>(wiFiHistoryCollection.GetItem<DataValueEnum>("Security")),
                            Channel = wiFiHistoryCollection.GetValueInt32("Channel").Value
                        };
                        wifiHistories.Add(wiFiHistory);
                    }
                    // WiFiHistories is assigned only when SSID_History exists; otherwise it keeps
                    // whatever new WiFiSettings() gave it.
                    settings.WiFiHistories = wifiHistories;
                }
            }
            return settings;
        }
    }
}
