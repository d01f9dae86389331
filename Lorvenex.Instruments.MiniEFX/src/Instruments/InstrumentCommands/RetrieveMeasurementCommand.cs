/*
 * Loads one stored measurement, addressed by its job list record id. It returns the reply's
 * Measurement entry after the Result entry has gone through ThrowResultNOK.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class RetrieveMeasurementCommand : InstrumentXmlCommand<MeasureValue, DataValueCollection>
    {
        public RetrieveMeasurementCommand(Instrument instrument) : base(instrument, 42, "RetrieveMeasurement")
        {
        }

        public MeasureValue Run(int jobListRecordId)
        {
            return DoRun(new ParameterInt32("JobListRecordId", jobListRecordId));
        }

        protected override MeasureValue HandleResultReturn(DataValueCollection items)
        {
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            return items.GetItem<MeasureValue>("Measurement");
        }

        protected override bool HandleError(DataCommandError error, DataValueCollection items, Lorvenex.Data.Communication.DataCommandResult commandResult)
        {
            // Works like PerformMeasureCommand: a non-null error becomes an
            // InstrumentMeasureCommandException carrying any partial Measurement from the reply,
            // or null if there is no reply collection. Otherwise true is returned.
            if (error != null)
            {
                throw new InstrumentMeasureCommandException(this, error, items?.GetItem<MeasureValue>("Measurement"), commandResult);
            }
            return true;
        }
    }
}
