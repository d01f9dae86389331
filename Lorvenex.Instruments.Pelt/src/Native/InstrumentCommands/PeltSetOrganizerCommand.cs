/*
 * Writes an organizer to a native instrument from an (Organizer, string list, Guid list) argument.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltSetOrganizerCommand : DescriptionBasedPeltInstrumentCommand<System.Tuple<Organizer, System.Collections.Generic.List<string>, System.Collections.Generic.List<System.Guid>>>
    {
        public PeltSetOrganizerCommand()
            : base(new SetOrganizerDescription())
        {
        }

        protected override void RunNative(NativePeltInstrument instrument, InstrumentEntry entry, System.Tuple<Organizer, System.Collections.Generic.List<string>, System.Collections.Generic.List<System.Guid>> argument)
        {
            // A fourth argument, the instrument's own CatalogNo, is added to the three tuple items
            // before the call.
            instrument.SetOrganizer(argument.Item1, argument.Item2, argument.Item3, instrument.CatalogNo);
        }
    }
}
