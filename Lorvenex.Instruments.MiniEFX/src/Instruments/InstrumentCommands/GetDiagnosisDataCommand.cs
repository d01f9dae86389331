/*
 * Requests the diagnosis data over XML and maps the reply collection into a MiniEFXDiagnosisData
 * object. HandleResultReturn first passes the Result item to ThrowResultNOK. It then copies nine
 * named Int32 items into the object's properties one by one.
 */
using Lorvenex.Data.Communication;
using Lorvenex.Data;
using Lorvenex.Instruments.Hardware;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetDiagnosisDataCommand : InstrumentXmlCommand<MiniEFXDiagnosisData, DataValueCollection>
    {
        public GetDiagnosisDataCommand(Instrument instrument)
            : base(instrument, 46, "GetDiagnosisData")
        {
        }

        public MiniEFXDiagnosisData Run()
        {
            return DoRun();
        }

        protected override MiniEFXDiagnosisData HandleResultReturn(DataValueCollection items)
        {
            // The status is checked before any counter or limit is read.
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            MiniEFXDiagnosisData dd = new MiniEFXDiagnosisData();

            // Each item is looked up by its key name and unwrapped with .Value, so a key must
            // match the reply's item name exactly. The order of the assignments has no effect on
            // the result.
            dd.TotalNoMeasurements = items.GetValueInt32("TotalNoMeasurements").Value;
            dd.CustomerNoMeasurements = items.GetValueInt32("CustomerNoMeasurements").Value;
            dd.OperatingCounter = items.GetValueInt32("OperatingCounter").Value;
            dd.MaxTempLimit = items.GetValueInt32("MaxTempLimit").Value;
            dd.MinTempLimit = items.GetValueInt32("MinTempLimit").Value;
            dd.NoWhiteCalibrationColor = items.GetValueInt32("NoWhiteCalibrationColor").Value;
            dd.NoWhiteCalibrationEffect = items.GetValueInt32("NoWhiteCalibrationEffect").Value;
            dd.NoBlueMetallicCheck = items.GetValueInt32("NoBlueMetallicCheck").Value;
            dd.NoPinCalibration = items.GetValueInt32("NoPinCalibration").Value;

            return dd;
        }
    }
}
