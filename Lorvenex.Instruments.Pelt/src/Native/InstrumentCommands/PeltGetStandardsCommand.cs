/*
 * Gathers every standard from a native instrument into one StandardGroup.
 */
using Lorvenex.Data;
using Lorvenex.Data.Communication;
using Lorvenex.Instruments.Pelt.Data;
using Lorvenex.Instruments.Pelt.Descriptions;

namespace Lorvenex.Instruments.Pelt.Native.InstrumentCommands
{
    internal class PeltGetStandardsCommand : DescriptionBasedPeltInstrumentCommand<StandardGroup, StandardGroup>
    {
        public PeltGetStandardsCommand()
            : base(new GetStandardsDescription())
        {
        }

        protected override StandardGroup RunNative(NativePeltInstrument instrument, InstrumentEntry entry)
        {
            var res = new StandardGroup();
            // Standards are appended in the order the instrument yields them; an empty sequence
            // gives an empty group.
            foreach (var standard in instrument.GetAllStandards())
            {
                res.StandardData.Items.Add(standard);
            }
            return res;
        }
    }
}
