/*
 * Sends the same GetCalibrationStatus request as GetCalibrationStatusCommand, with the same number
 * and name for the base constructor. It fills a MiniEFXCalibrationStatusInfoBasic with only the
 * color and pin channels and ignores any effect entries in the reply.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetCalibrationStatusCommandBasic : InstrumentXmlCommand<MiniEFXCalibrationStatusInfoBasic, DataValueCollection>
    {
        public GetCalibrationStatusCommandBasic(Instrument instrument)
            : base(instrument, 31, "GetCalibrationStatus")
        {
        }

        public MiniEFXCalibrationStatusInfoBasic Run(bool withDetails)
        {
            return DoRun(new ParameterBool("Details", withDetails));
        }

        protected override MiniEFXCalibrationStatusInfoBasic HandleResultReturn(DataValueCollection items)
        {
            var result = new MiniEFXCalibrationStatusInfoBasic();
            // Status is true only on an exact, case-sensitive match with "OK", so a null or
            // differently cased value gives false. Dates and counts are copied unchanged.
            var ok = "OK";

            result.Color.CalibrationStatus = items.GetValueString("ColorCalibrationStatus") == ok;
            result.Pin.CalibrationStatus = items.GetValueString("PinCalibrationStatus") == ok;

            result.Color.CalibrationDate = items.GetValueDateTime("ColorCalibrationDate");
            result.Pin.CalibrationDate = items.GetValueDateTime("PinCalibrationDate");

            result.Color.CalibrationCnt = items.GetValueInt32("ColorCalibrationCnt");
            result.Pin.CalibrationCnt = items.GetValueInt32("PinCalibrationCnt");

            return result;
        }
    }
}
