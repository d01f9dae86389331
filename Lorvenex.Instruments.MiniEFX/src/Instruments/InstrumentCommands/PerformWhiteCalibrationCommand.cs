/*
 * Runs a white calibration against the given target, with the parameter built from the target
 * through the instrument's UserTypes. The reply collection's Result entry goes to ThrowResultNOK,
 * and nothing is returned.
 */
using Lorvenex.Data;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class PerformWhiteCalibrationCommand : InstrumentXmlExecuteCommand<DataValueCollection>
    {
        public PerformWhiteCalibrationCommand(Instrument instrument) : base(instrument, 29, "PerformWhiteCalibration")
        {
        }

        public void Run(CalibrationTarget target)
        {
            DoRun(EnumOperations.GetParameter(Instrument.UserTypes, "CalibrationTarget", target));
        }

        protected override void HandleResult(DataValueCollection result)
        {
            ThrowResultNOK(result.GetItem<DataValueString>("Result"));
        }
    }
}
