using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// A named enumeration whose members (UserTypeValue) an instrument or a file defines at run time.
    /// </summary>
    public class UserType
    {
        public UserType(string name)
        {
            Name = name;
            Values = new List<UserTypeValue>();
        }

        public UserType(string caption, string name)
            : this(name)
        {
            Caption = caption;
        }

        public UserType(int id, string caption, string name)
            : this(caption, name)
        {
            Id = id;
        }

        public int? Id { get; private set; }

        public string Name { get; private set; }

        public string Caption { get; private set; }

        public List<UserTypeValue> Values { get; }

        /// <summary>
        /// The member a new setting starts with; the enumerations that have one override it.
        /// </summary>
        public virtual UserTypeValue Default => null;

        public void AddValue(UserTypeValue value)
        {
            Values.Add(value);
        }

        /// <summary>
        /// The first member whose value text is <paramref name="value"/>, or null.
        /// </summary>
        public UserTypeValue FindValue(string value)
        {
            return Values.FirstOrDefault(v => v.Value == value);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
