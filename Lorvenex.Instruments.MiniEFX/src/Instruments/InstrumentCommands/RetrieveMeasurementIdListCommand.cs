/*
 * Fetches the list of stored measurement ids and hands the whole reply collection back unchanged,
 * with no Result check and no parsing, so callers pick the entries out themselves.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class RetrieveMeasurementIdListCommand : InstrumentXmlCommand<DataValueCollection, DataValueCollection>
    {
        public RetrieveMeasurementIdListCommand(Instrument instrument) : base(instrument, 143, "RetrieveMeasurementIdList")
        {
        }

        public DataValueCollection Run()
        {
            return DoRun();
        }

        protected override DataValueCollection HandleResultReturn(DataValueCollection items)
        {
            return items;
        }
    }
}
