/*
 * Fixes ArrayList to int and adds IIntArrayList, while the base class does all the work.
 */
using System;

namespace Lorvenex.Data.COM
{
    public class IntArrayList : ArrayList<int>, IIntArrayList
    {
        public IntArrayList(Func<int[]> getValue, Action<int[]> setValue)
            : base(getValue, setValue)
        { }
    }
}
