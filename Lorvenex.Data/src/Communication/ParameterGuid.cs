/*
 * Builds a Guid data value from an id or a name and an optional initial Guid. The name-only
 * constructors leave the id unset.
 */
using System;

namespace Lorvenex.Data.Communication
{
    public class ParameterGuid : DataValueGuid
    {
        public ParameterGuid()
        { }

        public ParameterGuid(int id)
            : base(id)
        { }

        public ParameterGuid(string name)
        {
            Name = name;
        }

        public ParameterGuid(int id, Guid value)
            : base(id, value)
        { }

        public ParameterGuid(string name, Guid value)
            : base(value)
        {
            Name = name;
        }
    }
}
