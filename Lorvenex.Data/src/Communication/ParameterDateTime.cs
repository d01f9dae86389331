/*
 * Builds a date data value from an id or a name and an optional DateTimeOffset. The name-only
 * constructors leave the id unset.
 */
using System;

namespace Lorvenex.Data.Communication
{
    public class ParameterDateTime : DataValueDateTime
    {
        public ParameterDateTime()
        { }

        public ParameterDateTime(int id)
            : base(id)
        { }

        public ParameterDateTime(string name)
        {
            Name = name;
        }

        public ParameterDateTime(int id, DateTimeOffset value)
            : base(id, value)
        { }

        public ParameterDateTime(string name, DateTimeOffset value)
            : base(value)
        {
            Name = name;
        }
    }
}
