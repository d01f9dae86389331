/*
 * Holds one DateTimeOffset as a DataValueBase item, with an optional id and initial value in the
 * constructors; ToString prints type name, id, name and value.
 */
using System;

namespace Lorvenex.Data
{
    public class DataValueDateTime : DataValueBase
    {
        private DateTimeOffset value;

        public DataValueDateTime()
        {
        }

        public DataValueDateTime(int id)
            : base(id)
        {
        }

        public DataValueDateTime(DateTimeOffset value)
        {
            this.value = value;
        }

        public DataValueDateTime(int id, DateTimeOffset value)
            : base(id)
        {
            this.value = value;
        }

        public DateTimeOffset Value
        {
            get { return value; }
            set { SetProperty(value, out this.value, nameof(Value)); }
        }

        public override string ToString()
        {
            // Doubled braces are literal, so id 3 and name T print as DataValueDateTime
            // {Id=3;Name=T;Value=...}.
            return string.Format("{0} {{Id={1};Name={2};Value={3}}}", GetType().Name, Id, Name, Value);
        }
    }
}
