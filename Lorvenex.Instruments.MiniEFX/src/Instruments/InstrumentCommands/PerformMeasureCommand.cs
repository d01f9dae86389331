/*
 * Starts a measurement and returns the reply's Measurement entry as a MeasureValue. The generic
 * target becomes a MeasureTarget parameter through GetParameterFromEnum and is sent with the
 * DumpData flag.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments;
using Lorvenex.Internal;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class PerformMeasureCommand<TTarget> : InstrumentXmlCommand<MeasureValue, DataValueCollection>
    {
        public PerformMeasureCommand(Instrument instrument) : base(instrument, 150, "PerformMeasure")
        {
        }

        public MeasureValue Run(TTarget target, bool dumpData)
        {
            return DoRun(EnumOperations.GetParameterFromEnum("MeasureTarget", target), new ParameterBool("DumpData", dumpData));
        }

        protected override MeasureValue HandleResultReturn(DataValueCollection items)
        {
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            return items.GetItem<MeasureValue>("Measurement");
        }

        protected override bool HandleError(DataCommandError error, DataValueCollection items, Lorvenex.Data.Communication.DataCommandResult commandResult)
        {
            // Any reported error becomes an InstrumentMeasureCommandException that also carries a
            // Measurement found in the reply, or null when the reply collection is null. With no
            // error the method returns true.
            if (error != null)
            {
                throw new InstrumentMeasureCommandException(this, error, items?.GetItem<MeasureValue>("Measurement"), commandResult);
            }
            return true;
        }
    }
}
