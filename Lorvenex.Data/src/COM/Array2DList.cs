/*
 * Wraps a two-dimensional array held elsewhere behind a getter and setter delegate pair, reading
 * it again on every call rather than caching it. A null array means no data: Rows and Columns
 * report 0 and IsEmpty is true, while GetValue and SetValue throw. SetSize and Clear replace the
 * whole array through the setter.
 */
using System;
using Lorvenex.Internal;

namespace Lorvenex.Data.COM
{
    public class Array2DList<T>
    {
        private Func<T[,]> getValue;
        private Action<T[,]> setValue;

        public Array2DList(Func<T[,]> getValue, Action<T[,]> setValue)
        {
            Guard.ThrowArgumentNullException(getValue);
            Guard.ThrowArgumentNullException(setValue);

            this.getValue = getValue;
            this.setValue = setValue;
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
        /// Stores a new array filled with default values, and none of the old contents are copied.
        /// SetSize(0, 0) stores a non-null empty array, so IsEmpty is false while Rows and Columns
        /// are 0.
        /// </summary>
        public void SetSize(int rows, int columns)
        {
            var value = new T[rows, columns];
            setValue(value);
        }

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
        /// Writes into the array the getter returns without calling the setter, so the source sees
        /// the change only if the getter returns the stored array itself.
        /// </summary>
        public void SetValue(int row, int colum, T value)
        {
            var array = getValue();
            if (array == null)
            {
                throw new IndexOutOfRangeException();
            }

            array[row, colum] = value;
        }

        public void Clear()
        {
            setValue(null);
        }

        public bool IsEmpty
        {
            get { return getValue() == null; }
        }
    }
}
