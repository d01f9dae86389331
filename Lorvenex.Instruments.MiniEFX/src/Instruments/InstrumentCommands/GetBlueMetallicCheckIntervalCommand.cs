/*
 * Reads the blue metallic check interval from the instrument and returns it as an int.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetBlueMetallicCheckIntervalCommand : InstrumentXmlCommand<int, DataValueCollection>
    {
        public GetBlueMetallicCheckIntervalCommand(Instrument instrument)
            : base(instrument, 115, "GetBlueMetallicCheckInterval")
        {
        }

        public int Run()
        {
            return DoRun();
        }

        protected override int HandleResultReturn(DataValueCollection items)
        {
            // The Result entry is checked first, so an exception from ThrowResultNOK stops the
            // method before the interval entry is read.
            ThrowResultNOK(items.GetItem<DataValueString>("Result"));
            return items.GetValueInt32("BlueMetallicCheckInterval").Value;
        }
    }
}
