/*
 * Fixes ArrayList to float and adds IFloatArrayList, while the base class does all the work.
 */
using System;

namespace Lorvenex.Data.COM
{
    public class FloatArrayList : ArrayList<float>, IFloatArrayList
    {
        public FloatArrayList(Func<float[]> getValue, Action<float[]> setValue)
            : base(getValue, setValue)
        { }
        
    }
}
