/*
 * Sets the calibration interval by sending the int parameter CalibrationInterval, which this class
 * does not check for range. Run returns nothing, and the string reply is passed to ThrowResultNOK.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    public class SetCalibrationIntervalCommand : InstrumentXmlExecuteCommand<DataValueString>
    {
        public SetCalibrationIntervalCommand(Instrument instrument) : base(instrument, 80, "SetCalibrationInterval")
        {
        }

        public void Run(int interval)
        {
            DoRun(new ParameterInt32("CalibrationInterval", interval));
        }

        protected override void HandleResult(DataValueString result)
        {
            ThrowResultNOK(result);
        }
    }
}
