/*
 * Enables Wi-Fi with command 720, sending a force flag and a country parameter. One specific error
 * reason is treated as success before Result and Reason go to ThrowResultNOK.
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;
using System.Threading;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class WiFiEnableCommand : InstrumentXmlExecuteCommand<DataValueCollection>
    {
        public WiFiEnableCommand(Instrument instrument)
            : base(instrument, 720, "WiFiEnable")
        {
        }

        public void Run(Country country, bool forceStart)
        {
            Guard.ThrowArgumentNullException(country);

            // The country parameter is built by EnumOperations.GetParameter from
            // Instrument.UserTypes, with "Country" and "Countries" as its names.
            DoRun(new ParameterBool("Force", forceStart), country != null ? EnumOperations.GetParameter(Instrument.UserTypes, "Country", "Countries", country) : null);
            // Waits one second after the command before Run returns.
            Thread.Sleep(1000);
        }

        protected override void HandleResult(DataValueCollection items)
        {
            // workaround: a missing country is reported as error but is accepted
            var reason = items.GetItem<DataValueString>("Reason");
            // Contains is case-sensitive. When the reason text matches, Result is rewritten to OK
            // and Reason is removed, so ThrowResultNOK sees success whatever Result held before.
            if (reason != null && reason.Value.Contains("Country is set to none"))
            {
                items.SetValueString("Result", "OK");
                items.Remove("Reason");
            }

            this.ThrowResultNOK(items.GetItem<DataValueString>("Result"), items.GetItem<DataValueString>("Reason"));
        }
    }
}
