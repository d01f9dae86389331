/*
 * A generic instrument whose command lists come from descriptions supplied at construction. Both
 * sequences are copied into lists once, so later changes to the caller's collections have no
 * effect.
 */
namespace Lorvenex.Instruments
{
    using System.Collections.Generic;
    using System.Linq;

    using Lorvenex.Data;
    using Lorvenex.Data.Communication;

    public class SelfDescribingGenericInstrument : GenericInstrument
    {
        private readonly IList<CommandDescription> binaryCommands;

        private readonly IEnumerable<CommandDescription> xmlCommands;
        public SelfDescribingGenericInstrument(InstrumentManager manager, InstrumentEntry entry, IEnumerable<CommandDescription> binaryCommands, IEnumerable<CommandDescription> xmlCommands)
            : base(manager, entry)
        {
            this.binaryCommands = binaryCommands.ToList(); ;
            this.xmlCommands = xmlCommands.ToList(); ;
        }
        /// <summary>
        /// True selects the binary descriptions, false the XML ones; each call builds a new array.
        /// </summary>
        public override DataCommand[] GetCommandList(bool binaryCommands)
        {
            if (binaryCommands)
            {
                return this.binaryCommands.Select(b => b.DataCommand).ToArray();
            }
            return this.xmlCommands.Select(b => b.DataCommand).ToArray();
        }

        /// <summary>
        /// Binary descriptions are searched before XML ones and the first match wins; if id 5 is in
        /// both, the binary one is returned, and an unknown id gives null.
        /// </summary>
        public override CommandDescription GetCommandDescription(int commandId)
        {
            return binaryCommands.Concat(xmlCommands).FirstOrDefault(c => c.DataCommand.Id.Value == commandId);
        }
    }
}
