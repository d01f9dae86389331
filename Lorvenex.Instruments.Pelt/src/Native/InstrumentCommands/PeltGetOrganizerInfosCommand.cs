/*
 * Reads the organizer list from a native instrument and returns it as an array.
 */
using System.Linq;
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltGetOrganizerInfosCommand : DescriptionBasedPeltInstrumentCommand<OrganizerInfo[], DataValueCollection>
    {
        public PeltGetOrganizerInfosCommand()
            : base(new GetOrganizerInfosDescription())
        {
        }

        protected override OrganizerInfo[] RunNative(NativePeltInstrument instrument, InstrumentEntry entry)
        {
            // Materializes the instrument's list into the OrganizerInfo array this command
            // declares.
            return instrument.GetOrganizerList().ToArray();
        }
    }
}
