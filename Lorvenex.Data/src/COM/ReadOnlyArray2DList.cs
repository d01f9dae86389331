/*
 * Gives read-only two-dimensional access over a getter delegate, reading the array again on every
 * call. A null array reports 0 rows and 0 columns and IsEmpty true, and GetValue then throws
 * IndexOutOfRangeException.
 */
using System;
using Lorvenex.Internal;

namespace Lorvenex.Data.COM
{
    public class ReadOnlyArray2DList<T>
    {
        private Func<T[,]> getValue;

        public ReadOnlyArray2DList(Func<T[,]> getValue)
        {
            Guard.ThrowArgumentNullException(getValue);

            this.getValue = getValue;
        }

        public int Rows
        {
            get
            {
                var value = getValue();
                if (value == null)
                {
                    return 0;
                }

                return value.GetLength(0);
            }
        }

        public int Columns
        {
            get
            {
                var value = getValue();
                if (value == null)
                {
                    return 0;
                }

                return value.GetLength(1);
            }
        }
        
        /// <summary>
        /// The null case throws the same exception as an out-of-range row or column, so callers
        /// handle one exception type. GetLength(0) gives rows and GetLength(1) gives columns.
        /// </summary>
        public T GetValue(int row, int colum)
        {
            var value = getValue();
            if (value == null)
            {
                throw new IndexOutOfRangeException();
            }

            return value[row, colum];
        }

        /// <summary>
        /// A non-null array with zero rows or columns still counts as not empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return getValue() == null; }
        }
    }
}
