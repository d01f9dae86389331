/*
 * Sends a switch-off time as an Int32 parameter with command 37 and passes the result string to
 * ThrowResultNOK. The value is forwarded without a range check or unit conversion.
 */
using System;
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    class SetSwitchOffTimeCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public SetSwitchOffTimeCommand(Instrument instrument)
            : base(instrument, 37, "SetSwitchOffTime")
        {
        }

        public void Run(Int32 switchOffTime)
        {
            DoRun(new ParameterInt32("SwitchOffTime", switchOffTime));
        }

        protected override void HandleResult(DataValueString result)
        {
            this.ThrowResultNOK(result);
        }
    }
}
