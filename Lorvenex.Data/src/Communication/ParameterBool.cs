/*
 * Builds a bool data value from an id, a name and an optional initial value. The name-only
 * constructor leaves the id unset.
 */
namespace Lorvenex.Data.Communication
{
    public class ParameterBool : DataValueBool
    {
        public ParameterBool()
        { }

        public ParameterBool(int id)
            : base(id)
        { }

        public ParameterBool(string name)
        {
            Name = name;
        }

        public ParameterBool(int id, bool value)
            : base(id, value)
        { }

        /// <summary>
        /// Passes the value to the base and then sets Name, so no id is given.
        /// </summary>
        public ParameterBool(string name, bool value)
            : base(value)
        {
            Name = name;
        }
    }
}
