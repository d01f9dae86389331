/*
 * Asks the instrument for its count of stored samples and returns the Value of the
 * NumberOfStoredSamples entry as an int, without checking a Result entry first.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetNumberOfStoredSamplesCommand : InstrumentXmlCommand<int, DataValueCollection>
    {
        public GetNumberOfStoredSamplesCommand(Instrument instrument) : base(instrument, 530, "GetNumberOfStoredSamples")
        {
        }

        public int Run()
        {
            return DoRun();
        }

        protected override int HandleResultReturn(DataValueCollection items)
        {
            return items.GetValueInt32("NumberOfStoredSamples").Value;
        }
    }
}
