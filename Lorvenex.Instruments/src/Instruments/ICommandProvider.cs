/*
 * Lists the XML, binary and composite commands a provider supports, plus nested providers through
 * SupportedProvider. Collecting all of a provider's support therefore means walking that tree.
 */
using System.Collections.Generic;

namespace Lorvenex.Instruments
{
    using System.Collections.Generic;
    using InstrumentCommands;

    public interface ICommandProvider
    {
        IEnumerable<InstrumentXmlCommand> SupportedXmlCommands { get; }

        IEnumerable<InstrumentBinaryCommand> SupportedBinaryCommands { get; }

        IEnumerable<InstrumentCompositeCommand> SupportedCompositeCommands { get; }

        IEnumerable<ICommandProvider> SupportedProvider { get; }
    }
}
