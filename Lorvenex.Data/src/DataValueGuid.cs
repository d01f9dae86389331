/*
 * Holds one Guid as a DataValueBase item, with an optional id and initial value in the
 * constructors; the parameterless one leaves Value as Guid.Empty.
 */
using System;

namespace Lorvenex.Data
{
    public class DataValueGuid : DataValueBase
    {
        private Guid value;

        public DataValueGuid()
        {
        }

        public DataValueGuid(int id)
            : base(id)
        {
        }

        public DataValueGuid(Guid value)
        {
            this.value = value;
        }

        public DataValueGuid(int id, Guid value)
            : base(id)
        {
            this.value = value;
        }

        public Guid Value
        {
            get { return value; }
            set { SetProperty(value, out this.value, nameof(Value)); }
        }

        public override string ToString()
        {
            // Value prints in the Guid's default form of 32 hex digits in hyphenated groups.
            return string.Format("{0} {{Id={1};Name={2};Value={3}}}", GetType().Name, Id, Name, Value);
        }
    }
}
