/*
 * Writes the instrument name from a CommonSettings object with command 551 and passes the single
 * result string to ThrowResultNOK.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    class SetCommonSettingsCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public SetCommonSettingsCommand(Instrument instrument)
            : base(instrument, 551, "SetCommonSettings")
        {
        }

        public void Run(CommonSettings settings)
        {
            // settings must be non-null, because its InstrumentName is read with no guard.
            DoRun(new ParameterString("InstrumentName", settings.InstrumentName));
        }

        protected override void HandleResult(DataValueString result)
        {
            this.ThrowResultNOK(result);
        }
    }
}
