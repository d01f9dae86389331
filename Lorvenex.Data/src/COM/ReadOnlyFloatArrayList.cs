/*
 * Fixes ReadOnlyArrayList to float and adds IReadOnlyFloatArrayList.
 */
using System;

namespace Lorvenex.Data.COM
{
    public class ReadOnlyFloatArrayList : ReadOnlyArrayList<float>, IReadOnlyFloatArrayList
    {
        public ReadOnlyFloatArrayList(Func<float[]> getValue)
            : base(getValue)
        { }
        
    }
}
