/*
 * Fixes ReadOnlyArrayList to int and adds IReadOnlyIntArrayList.
 */
using System;

namespace Lorvenex.Data.COM
{
    public class ReadOnlyIntArrayList : ReadOnlyArrayList<int>, IReadOnlyIntArrayList
    {
        public ReadOnlyIntArrayList(Func<int[]> getValue)
            : base(getValue)
        { }
    }
}
