/*
 * Queries calibration state for the color, effect and pin channels, sending the caller's Details
 * flag, and turns the reply collection into a MiniEFXCalibrationStatusInfo. Status, date and count
 * are read for each channel from keys built from the channel name plus a suffix.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetCalibrationStatusCommand : InstrumentXmlCommand<MiniEFXCalibrationStatusInfo, DataValueCollection>
    {
        public GetCalibrationStatusCommand(Instrument instrument) : base(instrument, 31, "GetCalibrationStatus")
        {
        }

        public MiniEFXCalibrationStatusInfo Run(bool withDetails)
        {
            return DoRun(new ParameterBool("Details", withDetails));
        }

        protected override MiniEFXCalibrationStatusInfo HandleResultReturn(DataValueCollection items)
        {
            var result = new MiniEFXCalibrationStatusInfo();
            // A status counts as calibrated only when the reply string equals "OK" exactly. String
            // == is ordinal and case-sensitive, so "ok" or a missing entry (null) gives false.
            var ok = "OK";

            result.Color.CalibrationStatus = items.GetValueString("ColorCalibrationStatus") == ok;
            result.Effect.CalibrationStatus = items.GetValueString("EffectCalibrationStatus") == ok;
            result.Pin.CalibrationStatus = items.GetValueString("PinCalibrationStatus") == ok;

            // Dates and counts are copied as returned, and this command checks no Result entry.
            result.Color.CalibrationDate = items.GetValueDateTime("ColorCalibrationDate");
            result.Effect.CalibrationDate = items.GetValueDateTime("EffectCalibrationDate");
            result.Pin.CalibrationDate = items.GetValueDateTime("PinCalibrationDate");

            result.Color.CalibrationCnt = items.GetValueInt32("ColorCalibrationCnt");
            result.Effect.CalibrationCnt = items.GetValueInt32("EffectCalibrationCnt");
            result.Pin.CalibrationCnt = items.GetValueInt32("PinCalibrationCnt");
            return result;
        }
    }
}
