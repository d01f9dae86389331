/*
 * Fixes ReadOnlyArray2DList to float and adds IReadOnlyFloatArray2DList.
 */
using System;

namespace Lorvenex.Data.COM
{
    public class ReadOnlyFloatArray2DList : ReadOnlyArray2DList<float>, IReadOnlyFloatArray2DList
    {
        public ReadOnlyFloatArray2DList(Func<float[,]> getValue)
            : base(getValue)
        { }
    }
}
