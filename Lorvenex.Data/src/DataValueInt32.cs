/*
 * Holds one int as a DataValueBase item, read and written through Value.
 */
namespace Lorvenex.Data
{
    public class DataValueInt32 : DataValueBase
    {
        private int value;

        public DataValueInt32()
        {
        }

        /// <summary>
        /// There is no value-only constructor, so new DataValueInt32(5) binds here and gives Id 5
        /// with Value 0.
        /// </summary>
        public DataValueInt32(int id)
            : base(id)
        {
        }

        public DataValueInt32(int id, int value)
            : base(id)
        {
            this.value = value;
        }

        public int Value
        {
            get { return value; }
            set { SetProperty(value, out this.value, nameof(Value)); }
        }

        public override string ToString()
        {
            return string.Format("{0} {{Id={1};Name={2};Value={3}}}", GetType().Name, Id, Name, Value);
        }
    }
}
