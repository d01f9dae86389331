/*
 * Reads the current Wi-Fi state with command 725. An OK Result fills WiFiState from the State
 * collection; any other Result yields fixed disconnected values instead of an exception.
 */
using Lorvenex.Data;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class WiFiGetStateCommand : InstrumentXmlCommand<WiFiState, DataValueCollection>
    {
        public WiFiGetStateCommand(Instrument instrument)
            : base(instrument, 725, "WiFiGetState")
        {
        }

        public WiFiState Run()
        {
            return DoRun();
        }

        protected override WiFiState HandleResultReturn(DataValueCollection items)
        {
            WiFiState state = new WiFiState();

            // Result must be present, since its Value is read directly. The comparison is exact
            // and case-sensitive, so "ok" takes the else branch.
            if ((items.GetItem<DataValueString>("Result").Value.ToString()).Equals("OK"))
            {
                var collection = items.GetItem<DataValueCollection>("State");
                // An OK reply without a State collection returns the WiFiState exactly as
                // constructed.
                if (collection != null)
                {
                    // IsEnabled and IsConnected are required inside State, while the address and
                    // name strings may be null.
                    state.IsEnabled = collection.GetValueBool("IsEnabled").Value;
                    state.IsConnected = collection.GetValueBool("IsConnected").Value;
                    state.MACAddress = collection.GetValueString("MACAddress");
                    state.IPAddress = collection.GetValueString("IPAddress");
                    state.NetworkMask = collection.GetValueString("NetworkMask");
                    state.GatewayAddress = collection.GetValueString("GatewayAddress");
                    state.HostName = collection.GetValueString("HostName");

                    // PowerSaveMode is optional; when it is absent the property keeps its value
                    // from new WiFiState().
                    var psm = collection.GetItem<DataValueEnum>("PowerSaveMode");
                    if (psm != null)
                    {
                        state.PowerSaveMode = EnumOperations.GetEnum<PowerSaveModes>(psm);
                    }
                }
            }
            else
            {
                state.IsEnabled = false;
                state.IsConnected = false;
                state.MACAddress = "not set";
                state.IPAddress = "0.0.0.0";
                state.NetworkMask = "0.0.0.0";
                state.GatewayAddress = "0.0.0.0";
                state.HostName = "not set";
                state.PowerSaveMode = null;
            }

            return state;
        }
    }
}
