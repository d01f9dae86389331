/*
 * Asks the instrument how many jobs it holds and returns the Value of the NumberOfJobs entry as an
 * int. No Result entry is checked for this command.
 */
using Lorvenex.Data;

namespace Lorvenex.Instruments.InstrumentCommands
{
    internal class GetNumberOfJobsCommand : InstrumentXmlCommand<int, DataValueCollection>
    {
        public GetNumberOfJobsCommand(Instrument instrument) : base(instrument, 533, "GetNumberOfJobs")
        {
        }

        public int Run()
        {
            return DoRun();
        }

        protected override int HandleResultReturn(DataValueCollection items)
        {            
            return items.GetValueInt32("NumberOfJobs").Value;
        }
    }
}
