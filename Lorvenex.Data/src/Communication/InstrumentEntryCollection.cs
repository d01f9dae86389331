/*
 * Gives List<InstrumentEntry> its own named type and adds no members.
 */
using System.Collections.Generic;

namespace Lorvenex.Data.Communication
{
    public class InstrumentEntryCollection : List<InstrumentEntry>
    {
        public InstrumentEntryCollection()
        { }
    }
}
