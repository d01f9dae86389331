/*
 * Gives one-dimensional array access over getter and setter delegates, with a null array standing
 * for no data. Count reports 0 for null, and GetValue and SetValue then throw
 * IndexOutOfRangeException, the same exception an out-of-bounds index raises.
 */
using System;
using Lorvenex.Internal;

namespace Lorvenex.Data.COM
{
    public class ArrayList<T>
    {
        private Func<T[]> getValue;
        private Action<T[]> setValue;

        public ArrayList(Func<T[]> getValue, Action<T[]> setValue)
        {
            Guard.ThrowArgumentNullException(getValue);
            Guard.ThrowArgumentNullException(setValue);

            this.getValue = getValue;
            this.setValue = setValue;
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
            // Any positive value replaces the array with new default-filled storage, so Count = 3
            // gives three default elements and drops the old ones. Zero or a negative value clears
            // to null, so IsEmpty becomes true.
            set
            {
                if (value > 0)
                {
                    var array = new T[value];
                    setValue(array);
                }
                else
                {
                    Clear();
                }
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

        public void SetValue(int index, T value)
        {
            var array = getValue();
            if (array == null)
            {
                throw new IndexOutOfRangeException();
            }

            array[index] = value;
        }

        public void Clear()
        {
            setValue(null);
        }

        /// <summary>
        /// True only for a null array. A getter that returns a zero-length array gives false here
        /// even though Count is 0.
        /// </summary>
        public bool IsEmpty
        {
            get { return getValue() == null; }
        }
    }
}
