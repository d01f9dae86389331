/*
 * Gives List<InstrumentInfo> its own named type and adds no members.
 */
using System.Collections.Generic;

namespace Lorvenex.Data.Communication
{
    public class InstrumentInfoCollection : List<InstrumentInfo>
    {
        public InstrumentInfoCollection()
        { }
    }
}
