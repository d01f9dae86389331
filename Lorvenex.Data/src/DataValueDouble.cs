/*
 * Holds one double as a DataValueBase item, with an optional id and initial value in the
 * constructors and a Value property stored through SetProperty.
 */
namespace Lorvenex.Data
{
    public class DataValueDouble : DataValueBase
    {
        private double value;

        public DataValueDouble()
        {
        }

        public DataValueDouble(int id)
            : base(id)
        {
        }

        public DataValueDouble(double value)
        {
            this.value = value;
        }

        public DataValueDouble(int id, double value)
            : base(id)
        {
            this.value = value;
        }

        public double Value
        {
            get { return value; }
            set { SetProperty(value, out this.value, nameof(Value)); }
        }

        public override string ToString()
        {
            // string.Format uses the current culture, so a Value of 1.5 prints as 1,5 where comma
            // is the decimal separator.
            return string.Format("{0} {{Id={1};Name={2};Value={3}}}", GetType().Name, Id, Name, Value);
        }
    }
}
