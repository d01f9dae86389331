/*
 * Holds one string as a DataValueBase item, with an optional id and initial value in the
 * constructors.
 */
namespace Lorvenex.Data
{
    public class DataValueString : DataValueBase
    {
        private string value;

        public DataValueString()
        {
        }

        public DataValueString(int id)
            : base(id)
        {
        }

        public DataValueString(string value)
        {
            // Stores the argument as given, null included.
            this.value = value;
        }

        public DataValueString(int id, string value)
            : base(id)
        {
            this.value = value;
        }

        public string Value
        {
            get { return value; }
            set { SetProperty(value, out this.value, nameof(Value)); }
        }

        public override string ToString()
        {
            // string.Format writes a null Value as empty text, which gives ...;Value=}.
            return string.Format("{0} {{Id={1};Name={2};Value={3}}}", GetType().Name, Id, Name, Value);
        }
    }
}
