/*
 * Writes a new blue metallic check interval to the instrument as the int parameter
 * BlueMetallicCheckInterval, with no range check in this class. The string reply goes to
 * ThrowResultNOK.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class SetBlueMetallicCheckIntervalCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public SetBlueMetallicCheckIntervalCommand(Instrument instrument) : base(instrument, 114, "SetBlueMetallicCheckInterval")
        {
        }

        public void Run(int interval)
        {
            DoRun(new ParameterInt32("BlueMetallicCheckInterval", interval));
        }

        protected override void HandleResult(DataValueString result)
        {
            ThrowResultNOK(result);
        }
    }
}
