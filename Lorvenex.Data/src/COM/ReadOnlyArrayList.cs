/*
 * Gives read-only indexed access over a getter delegate, where a null array reports Count 0 and
 * IsEmpty true. GetValue then throws IndexOutOfRangeException, the same exception as a bad index.
 */
using System;
using Lorvenex.Internal;

namespace Lorvenex.Data.COM
{
    public class ReadOnlyArrayList<T>
    {
        private Func<T[]> getValue;

        public ReadOnlyArrayList(Func<T[]> getValue)
        {
            Guard.ThrowArgumentNullException(getValue);

            this.getValue = getValue;
        }

        public int Count
        {
            get
            {
                var value = getValue();
                if (value == null)
                {
                    return 0;
                }

                return value.Length;
            }
        }

        public T GetValue(int index)
        {
            var value = getValue();
            if (value == null)
            {
                throw new IndexOutOfRangeException();
            }

            return value[index];
        }

        /// <summary>
        /// A zero-length array is not empty here, even though Count is 0.
        /// </summary>
        public bool IsEmpty
        {
            get { return getValue() == null; }
        }
    }
}
