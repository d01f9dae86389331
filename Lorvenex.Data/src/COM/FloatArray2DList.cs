/*
 * Fixes Array2DList to float and adds the IFloatArray2DList interface, without changing any
 * behaviour.
 */
using System;

namespace Lorvenex.Data.COM
{
    public class FloatArray2DList : Array2DList<float>, IFloatArray2DList
    {
        public FloatArray2DList(Func<float[,]> getValue, Action<float[,]> setValue)
            : base(getValue, setValue)
        { }
    }
}
