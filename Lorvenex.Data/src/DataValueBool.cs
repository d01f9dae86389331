/*
 * A data value holding one bool, with constructors for every mix of id and value. Value changes go
 * through SetProperty, while the constructors write the field directly.
 */
namespace Lorvenex.Data
{
    public class DataValueBool : DataValueBase
    {
        private bool value;

        public DataValueBool()
        {
        }

        public DataValueBool(int id)
            : base(id)
        {
        }

        public DataValueBool(bool value)
        {
            this.value = value;
        }

        public DataValueBool(int id, bool value)
            : base(id)
        {
            this.value = value;
        }

        public bool Value
        {
            get { return value; }
            // The parameter named value hides the field, so this.value is needed to reach the
            // field.
            set { SetProperty(value, out this.value, nameof(Value)); }
        }

        public override string ToString()
        {
            return string.Format("{0} {{Id={1};Name={2};Value={3}}}", GetType().Name, Id, Name, Value);
        }
    }
}
