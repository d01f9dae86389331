using System.Collections.Generic;
using System.Linq;

namespace Lorvenex.Data
{
    /// <summary>
    /// The user types an instrument reports (written as TypesCollection).
    /// </summary>
    public class UserTypeCollection : DataValueBase
    {
        private readonly List<UserType> types = new List<UserType>();

        public IEnumerable<UserType> Types => types;

        public void AddType(UserType type)
        {
            types.Add(type);
        }

        public UserType FindTypeByName(string name)
        {
            return types.FirstOrDefault(t => t.Name == name);
        }
    }
}
