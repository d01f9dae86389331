using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Hardware;

namespace Lorvenex.Instruments.InstrumentCommands
{
    /// <summary>
    /// Command to get the calibration interval.
    /// </summary>
    public class GetCalibrationIntervalCommand : InstrumentXmlCommand<int, DataValueCollection>
    {
        /// <summary>
        /// Constructor of this class.
        /// </summary>
        public GetCalibrationIntervalCommand(Instrument instrument)
            : base(instrument, 81, "GetCalibrationInterval")
        {
        }

        /// <summary>
        /// Runs the command.
        /// </summary>
        /// <returns>The calibration interval.</returns>
        public int Run()
        {
            return DoRun();
        }

        /// <summary>
        /// Extracts the calibration interval from the result.
        /// </summary>
        protected override int HandleResultReturn(DataValueCollection items)
        {
            // Result is checked first so that a NOK reply throws before CalibrationInterval is
            // read, because a failed reply may not contain that field.
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            // The .Value access fails if the field is absent, rather than returning a default.
            return items.GetValueInt32("CalibrationInterval").Value;
        }
    }
}
