/*
 * Triggers a blue metallic check and returns the raw reply collection to the caller after its
 * Result entry has gone through ThrowResultNOK. No entries are extracted or converted here.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class PerformBlueMetallicCheckCommand : InstrumentXmlCommand<DataValueCollection, DataValueCollection>
    {
        public PerformBlueMetallicCheckCommand(Instrument instrument) : base(instrument, 119, "PerformBlueMetallicCheck")
        {
        }

        public DataValueCollection Run()
        {
            return DoRun();
        }

        protected override DataValueCollection HandleResultReturn(DataValueCollection items)
        {
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            return items;
        }
    }
}
