/*
 * Reads the aggregated organizer list straight from a native instrument, sharing its description
 * with the XML command.
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltGetAggregatedOrganizerInfosCommand : DescriptionBasedPeltInstrumentCommand<OrganizerInfo[], DataValueCollection>
    {
        public PeltGetAggregatedOrganizerInfosCommand()
            : base(new GetAggregatedOrganizerInfosDescription())
        {
        }

        protected override OrganizerInfo[] RunNative(NativePeltInstrument instrument, InstrumentEntry entry)
        {
            // Copies the instrument's list into an array, the return type this command declares.
            return instrument.GetAggregatedOrganizerList().ToArray();
        }
    }
}
