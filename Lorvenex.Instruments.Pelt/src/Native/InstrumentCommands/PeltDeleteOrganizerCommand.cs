/*
 * Runs delete-organizer against a native instrument, turning the (Guid?, name) argument into an
 * OrganizerInfo.
 */
using System;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltDeleteOrganizerCommand : DescriptionBasedPeltInstrumentCommand<Tuple<Guid?, string>>
    {
        public PeltDeleteOrganizerCommand()
            : base(new DeleteOrganizerDescription())
        {
        }

        protected override void RunNative(NativePeltInstrument instrument, InstrumentEntry entry, Tuple<Guid?, string> argument)
        {
            // A missing Guid becomes Guid.Empty. The name is copied into FirstModelName unchanged,
            // even when it is null.
            instrument.DeleteOrganizer(new OrganizerInfo
            {
                Id = argument.Item1 ?? Guid.Empty,
                FirstModelName = argument.Item2
            });
        }
    }
}
